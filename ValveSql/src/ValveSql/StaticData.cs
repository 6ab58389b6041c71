/*
 * Holds program-wide state as static fields: option enums with their current choices, the base
 * data tables, and the scalar and per-case results of the last valve calculation. The sizing
 * screen sets some of these values directly and reads the rest back when saving a tag, joining
 * each four-slot array in case order. Nothing in this class resets the values, so each run
 * overwrites the previous one.
 */
using System.Data;

namespace ValveSql
{
    /// <summary>
    /// 全局数据:基础数据表、计算结果及各流量工况(最大、正常、最小、任意)的结果
    /// </summary>
    public static class StaticData
    {
        #region 枚举
        /// <summary>
        /// 流量工况,作为各结果数组的下标
        /// </summary>
        public enum LlType { Max = 0, Zc = 1, Min = 2, Ry = 3 }
        public enum SqlCcDwType { mm = 0, inch = 1 }
        public enum SqlClearType { All, Md }
        public enum SqlFhycType { PressIn, DeltaP }
        public enum SqlImageType { Small, Larger }
        /// <summary>
        /// 流量特性:Db 等百分比,Xx 线性
        /// </summary>
        public enum SqlLltxType { Db, Xx }
        public enum SqlPasteType { Copy, Cut }
        public enum SqlYtDwGsType { Volume, weight }
        public enum ColumnName { 尺寸单位 }
        #endregion

        /// <summary>
        /// These are the current option choices. UcJs overwrites LltxType before every calculation,
        /// and switches ClearType away from All only briefly around a single clear.
        /// </summary>
        public static SqlCcDwType CcDwType = SqlCcDwType.mm;
        public static SqlClearType ClearType = SqlClearType.All;
        public static SqlFhycType FhycType = SqlFhycType.PressIn;
        public static SqlLltxType LltxType = SqlLltxType.Db;
        public static SqlPasteType PasteType = SqlPasteType.Copy;
        public static SqlYtDwGsType YtDwGsType = SqlYtDwGsType.Volume;

        #region 计算结果
        /// <summary>
        /// UcJs sets MaxJsCv to the largest Cv across the cases that have a flow, and zeroes EdCv
        /// when no rated Cv is taken from a chosen seat diameter.
        /// </summary>
        public static double Cv, Dp, EdCv, FF, Fk, FkXt, Fl, Flp, Fp, JzLl, K, Kc, Kv, LjYl, MaxJsCv, P1, P2, PcT, PtT, Pv, Pvc, R, Rev, SPL, Tsh, Vv, X, Xt, Xtp, y, yp;
        /// <summary>
        /// 空气的比热比
        /// </summary>
        public static double Kxs = 1.4;
        /// <summary>
        /// 结果保留的小数位数
        /// </summary>
        public static int PctLen = 4, PtTLen = 4, RevLen = 0, XLen = 4, XtpLen = 4, yLen = 4;
        public static int WhID;
        /// <summary>
        /// Every array has four slots, one per LlType value. Slots never filled stay null, and
        /// string.Join writes them as empty text.
        /// </summary>
        public static string[] Cvs = new string[4], Dps = new string[4], FFs = new string[4], Flps = new string[4], Fps = new string[4],
            Kds = new string[4], Kvs = new string[4], P1s = new string[4], P2s = new string[4], PcTs = new string[4], PtTs = new string[4],
            Pvcs = new string[4], Pvs = new string[4], Revs = new string[4], SPLs = new string[4], Tshs = new string[4], Vvs = new string[4],
            Xs = new string[4], Xtps = new string[4], YsbXs = new string[4], ys = new string[4];
        public static string FtTj = "", FtTjInch = "", FxKj = "", FxKjInch = "", JzLlDw = "";
        /// <summary>
        /// 管道通径与阀门通径不一致时是否修正:"" 未问,"1" 修正,"0" 不修正
        /// </summary>
        public static string IsXzTx = "";
        public static bool GetKjSuss, IsKv, JsSuss;
        #endregion

        #region 基础数据
        /// <summary>
        /// The tables start as null. UcJs looks up dtPipeSch by Size and Sch for its Bh and Wj
        /// columns, and dtQtCs by ID for StandardDensity.
        /// </summary>
        public static DataTable dtSysBase, dtTemp, dtViscosity, dtReynoldsCorrectionFactor, dtRatedCv, dtFLXT, dtYxXl, dtPipeSch,
            dtYtCs, dtQtCs, dtLiquid, dtGas,
            dtQdZxq, dtQdJxcZxq, dtDdZxq, dtDwq, dtDcf, dtCqg, dtFwbsq, dtJyf, dtKpf, dtQkf, dtXwKg, dtFdq, dtSlXh, dtBwf, dtZlsZxq;
        #endregion
    }
}
