using System.Text.RegularExpressions;

namespace ValveSql
{
    /// <summary>
    /// 正则验证
    /// </summary>
    public class Regx
    {
        /// <summary>
        /// 是否为数字(可带正负号和小数)
        /// </summary>
        public bool IsNum(string str)
        {
            return Regex.IsMatch(str, @"^[+-]?(\d+(\.\d*)?|\.\d+)$");
        }
    }
}
