/*
 * Runs a single anchored regular-expression test on text, so the whole string must match and
 * surrounding spaces fail.
 */
using System.Text.RegularExpressions;

namespace ValveSql
{
    /// <summary>
    /// 正则验证
    /// </summary>
    public class Regx
    {
        /// <summary>
        /// 是否为数字(可带正负号、小数和指数,如double.ToString()的4.76E-05)
        /// </summary>
        public bool IsNum(string str)
        {
            return Regex.IsMatch(str, @"^[+-]?(\d+(\.\d*)?|\.\d+)([eE][+-]?\d+)?$");
        }
    }
}
