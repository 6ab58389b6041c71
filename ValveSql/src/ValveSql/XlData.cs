namespace ValveSql
{
    /// <summary>
    /// 气蚀校核基础数据
    /// </summary>
    public class XlData
    {
        /// <summary>
        /// Underlying values are fixed integers starting at 718, so values stored or compared
        /// elsewhere must keep these numbers; renumbering members would break them.
        /// </summary>
        public enum SyJz
        {
            /// <summary>
            /// Water饱和蒸气压，水
            /// </summary>
            Water = 718,
            /// <summary>
            /// 不饱和蒸气压
            /// </summary>
            Qt = 719
        }
        /// <summary>
        /// XT临界压降，上游1位
        /// </summary>
        public const double XT = 0.72;
        /// <summary>
        /// 流体系数，上游2位1
        /// </summary>
        public const double Fl = 0.9;
        /// <summary>
        /// 流量系数，上游2位0
        /// </summary>
        public const double N1 = 0.1;
        /// <summary>
        /// 流量的膨胀性系数
        /// </summary>
        public const double Fy = 1;
        /// <summary>
        /// 形状系数，前
        /// </summary>
        public const double Fr = 1;
        /// <summary>
        /// 形状系数，后
        /// </summary>
        public const double pp1 = 1;
        /// <summary>
        /// 比热比系数
        /// </summary>
        public const double FF = 0.96;
        /// <summary>
        /// 蒸汽压力
        /// </summary>
        public const double Pv = 2.34;
        /// <summary>
        /// 摩尔质量
        /// </summary>
        public const double M = 28.97;
        /// <summary>
        /// 绝对温度293，1位
        /// </summary>
        public const double T1 = 293;
        /// <summary>
        /// 流量，下游1位0
        /// </summary>
        public const double N9 = 24.6;
        /// <summary>
        /// 修正系数
        /// </summary>
        public const double Fp = 1;
        /// <summary>
        /// 系数，上游2位4
        /// </summary>
        public const double P2 = 100;

        /// <summary>
        /// 配置文件，阀座直径验证明细
        /// </summary>
        public const string FzZjMess = "阀座直径不能为空！";
        /// <summary>
        /// 额定CV值验证明细
        /// </summary>
        public const string EdCvMess = "额定CV值不能为空！";
        /// <summary>
        /// 试验压差验证明细
        /// </summary>
        public const string SyYcMess = "试验压差不能为空！";

        #region 外界参数 修改过 不需额外判断验证有效性
        /// <summary>
        /// 蒸汽状态
        /// </summary>
        public SyJz _SyJz = SyJz.Water;

        /// <summary>
        /// 液体系数Y,由XT和X计算而来
        /// </summary>
        public static double Y = 0;

        /// <summary>
        /// X计算值
        /// </summary>
        public static double X = 0;

        /// <summary>
        /// 流量系数Q
        /// </summary>
        public double Q = 0;

        /// <summary>
        /// CV值，额定CV值
        /// </summary>
        public double Cv = 0;

        /// <summary>
        /// 最大允计压降
        /// </summary>
        public double Xll = 0;

        /// <summary>
        /// 流量系数Q有效位数
        /// </summary>
        public int Qlen = 1;

        /// <summary>
        /// 最大允计压降有效位数
        /// </summary>
        public int XllLen = 3;
        #endregion

        #region 自由参数，有关联影响
        /// <summary>
        /// 试验压力P1
        /// </summary>
        public double P1 = 450;

        /// <summary>
        /// 试验压差
        /// </summary>
        public double Yc = 350;

        /// <summary>
        /// 阀座直径，机械设备表中关闭件的直径
        /// </summary>
        public double D = 0;

        /// <summary>
        /// 流道面积
        /// </summary>
        public double xllxs = 0;

        /// <summary>
        /// 密封等级
        /// </summary>
        public XlDJ _XlDJ = XlDJ.Ⅳ;

        /// <summary>
        /// Members are Roman numeral characters used directly as identifiers; values run from 712
        /// to 716 in grade order, so numeric comparison follows grade order.
        /// </summary>
        public enum XlDJ
        {
            /// <summary>
            /// Ⅱ级
            /// </summary>
            Ⅱ = 712,
            /// <summary>
            /// Ⅲ级
            /// </summary>
            Ⅲ = 713,
            /// <summary>
            /// Ⅳ级
            /// </summary>
            Ⅳ = 714,
            /// <summary>
            /// Ⅴ级
            /// </summary>
            Ⅴ = 715,
            /// <summary>
            /// Ⅵ级
            /// </summary>
            Ⅵ = 716
        };
        #endregion
    }
}
