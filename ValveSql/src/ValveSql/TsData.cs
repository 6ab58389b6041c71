/*
 * Gathers the fixed Chinese and English texts the program works with. These include validation,
 * calculation and save messages, menu and button captions, base-data category names, accessory
 * names, input-form labels and a long set of field captions. Every member is a public const
 * string, so callers read them as TsData.Name. The compiler copies each value into every assembly
 * that uses it, so a changed value takes effect only after those assemblies are rebuilt. Nothing
 * here is computed, and no member refers to another.
 */
namespace ValveSql
//=========================================================
//类名：TsData
//描述：系统提示数据，定义提示的数据变量
//日期：2013-05
//=========================================================
{
    /// <summary>
    /// The class has no fields or methods besides constants, so an instance adds nothing; members
    /// are reached through the type name.
    /// </summary>
    public class TsData
    {
        #region

        /// <summary>
        /// ZqName and WaterName hold the names of steam and water, which are media names rather
        /// than messages.
        /// </summary>
        public const string ZqName = "蒸汽";
        public const string WaterName = "水";

        #endregion

        #region


        /// <summary>
        /// Messages for maintaining media records. Delete, modify and insert each have a success
        /// text and a failure text, all ending in a full-width exclamation mark.
        /// </summary>
        public const string JzLlEmpty = "介质流量必须有输入";
        public const string JzMcCz = "介质名称已经存在";
        public const string DeleteSussMess = "删除成功！";
        public const string DeleteFailMess = "删除失败！";
        public const string ModifySussMess = "修改成功！";
        public const string ModifyFailMess = "修改失败！";
        public const string InsertSussMess = "新增成功！";
        public const string InsertFailMess = "新增失败！";

        /// <summary>
        /// DeleteMess asks the user to confirm a delete rather than reporting a result.
        /// </summary>
        public const string DeleteMess = "确定要删除！";

        public const string PleaseSelectJzMc = "请选择介质名称!";

        #endregion

        #region

        /// <summary>
        /// CannotSave says saving needs a successful calculation first, and PleaseJs further down
        /// asks the user to calculate first.
        /// </summary>
        public const string CannotSave = "未成功计算，不能保存！";

        /// <summary>
        /// Ts1 to Ts5 say the entered conditions do not hold and name what could not be obtained: a
        /// density, a steam-state density, a temperature or a pressure, or that viscosity is out of
        /// range. Ts6 to Ts12 continue the series further down among other messages.
        /// </summary>
        public const string Ts1 = "输入条件不成立,无法选择密度!";
        public const string Ts2 = "输入条件不成立,介质状态已不是蒸汽,无法选择密度!";
        public const string Ts3 = "输入条件不成立,无法获取温度!";
        public const string Ts4 = "运动粘度超过计算范围，无法计算！";
        public const string Ts5 = "输入条件不成立,无法获取压力!";

        /// <summary>
        /// Prompts for missing input. Several fields have one prompt for the value and another for
        /// its unit, so a check can name exactly which of the two is missing.
        /// </summary>
        public const string PleaseInputFqyl = "请输入阀前压力！";
        public const string PleaseJs = "请先计算！";
        public const string PleaseSelectWh = "请选择位号进行打印!";
        public const string PleaseInputFqylDw = "请选择阀前压力单位！";
        public const string PleaseInputJzWd = "请输入介质温度！";
        public const string PleaseInputJzWdDw = "请选择介质温度单位！";
        public const string PleaseInputJzMd = "请输入介质密度！";
        public const string PleaseInputFhYl = "请输入阀后压力！";
        public const string PleaseInputFhYlDw = "请选择阀后压力单位！";
        public const string PleaseInputJzLlDw = "介质流量单位不能为空！";
        public const string PleaseInputYdNd = "粘度不能为空！";
        public const string PleaseInputFmXh = "阀门型号不能为空！";
        /// <summary>
        /// Ts6 covers a temperature outside the range for which the saturated vapour pressure can
        /// be computed.
        /// </summary>
        public const string Ts6 = "输入条件不成立,该介质温度超过范围,无法计算饱和蒸汽压!";

        /// <summary>
        /// Ts7 states that the inlet pressure is below the saturated vapour pressure and the medium
        /// is gaseous.
        /// </summary>
        public const string Ts7 = "阀前压力小于饱和蒸汽压,介质为气态！";

        public const string YxKj = "预选口径";

        /// <summary>
        /// Ts8 and Ts9 cover sizing outcomes: a flow too large to pick a bore, and an opening that
        /// is too small.
        /// </summary>
        public const string Ts8 = "流量过大,无法选择口径!";

        public const string Ts9 = "开度过小!";

        /// <summary>
        /// Ts10 and Ts11 state the pressure rules: inlet pressure above outlet pressure, and a
        /// pressure difference above zero.
        /// </summary>
        public const string Ts10 = "阀前压力必须大于阀后压力!";

        public const string Ts11 = "压差必须大于零";

        /// <summary>
        /// LsMess is the text for a velocity that is too high.
        /// </summary>
        public const string LsMess = "流速过快";

        /// <summary>
        /// ZcLd, ZsLd, CsKh and SzKh name flow conditions: normal flow, choked flow, incipient
        /// cavitation and flashing cavitation. They are short state names rather than sentences.
        /// </summary>
        public const string ZcLd = "正常流动";

        public const string ZsLd = "阻塞流动";

        public const string CsKh = "初始空化";

        public const string SzKh = "闪蒸空化";

        /// <summary>
        /// Ts12 says the inlet-to-outlet pressure ratio is too large for a noise calculation.
        /// </summary>
        public const string Ts12 = "阀前阀后压力比过大,不能计算噪声！";

        #endregion

        #region

        /// <summary>
        /// Save results and general prompts; unlike most messages above, these carry no trailing
        /// punctuation.
        /// </summary>
        public const string SaveSuss = "保存成功";

        public const string SaveFail = "保存失败";

        public const string CsEmpty = "参数不能为空";

        public const string PleaseSelectNode = "请选择位号";

        #endregion

        #region

        /// <summary>
        /// By and Jy hold the English texts Gage and Abs, the only values in this region not
        /// written in Chinese.
        /// </summary>
        public const string By = "Gage";

        public const string Jy = "Abs";

        /// <summary>
        /// Captions for actions on items and 位号 entries: new, cut, copy, paste, delete and rename.
        /// </summary>
        public const string BarNewItem = "新增项目";

        public const string BarNewFile = "新增位号";
        /// <summary>
        /// FileNoExist and DcFileNoExist are file-missing messages; the second names a template
        /// file.
        /// </summary>
        public const string FileNoExist = "文件不存在！";
        public const string DcFileNoExist = "模板文件不存在！";
        public const string BarCutFile = "剪切位号";

        public const string BarCopyFile = "复制位号";

        public const string BarPasteFile = "粘贴位号";

        public const string BarDelFile = "删除位号";

        public const string BarDelItem = "删除项目";

        public const string BarReName = "重命名";

        public const string ItemName = "项目名称";

        /// <summary>
        /// SerCvKName and SerCvKLineName hold the equal-percentage and linear characteristic names,
        /// and SerMaxKvName holds maximum opening.
        /// </summary>
        public const string SerCvKName = "等百";

        public const string SerCvKLineName = "直线";

        public const string SerMaxKvName = "最大开度";

        #endregion

        #region

        /// <summary>
        /// Base-data category names under the SysBase prefix; each value is a category such as
        /// medium class or sealing-face form.
        /// </summary>
        public const string SysBaseJzLb = "介质类别";

        public const string SysBaseQtJzMdType = "气体介质密度类别";

        public const string SysBaseMfmXs = "密封面形式";

        public const string SysBaseJgj = "紧固件";

        public const string SysBaseDp = "垫片";

        /// <summary>
        /// Unit categories are kept apart per quantity: pressure, saturated vapour pressure,
        /// density, temperature and viscosity. Flow units are further split into liquid, steam and
        /// gas.
        /// </summary>
        public const string SysBasePressUnit = "压力单位";

        public const string SysBaseBhzqyUnit = "饱和蒸汽压单位";

        public const string SysBaseJzMdUnit = "介质密度单位";

        public const string SysBaseTempUnit = "温度单位";

        public const string SysBaseFmLx = "阀门类型";

        public const string SysBaseLlTx = "流量特性";

        public const string SysBaseYdNdDw = "运动粘度单位";

        /// <summary>
        /// SysBaseMinKD and SysBaseMaxKD name the minimum and maximum flow opening categories.
        /// </summary>
        public const string SysBaseMinKD = "最小流量开度";

        public const string SysBaseMaxKD = "最大流量开度";

        public const string SysBaseYtLlDw = "液体流量单位";

        public const string SysBaseZqLlDw = "蒸汽流量单位";

        public const string SysBaseQtLlDw = "气体流量单位";

        #endregion

        #region

        /// <summary>
        /// Valve construction categories: connection, flow direction, nominal pressure, trim,
        /// bonnet, leakage class, test procedure and medium, seat diameter, actuator, handwheel,
        /// stroke, air supply and standards.
        /// </summary>
        public const string SysBaseFjLjfs = "连接方式";

        public const string SysBaseLx = "流向";

        public const string SysBaseGcyL = "公称压力";

        public const string SysBaseNjZl = "内件种类";

        public const string SysBaseFgLx = "阀盖类型";

        public const string SysBaseXldj = "泄漏等级";

        public const string SysBaseSyCx = "试验程序";

        public const string SysBaseSyJz = "试验介质";

        public const string SysBaseFzZj = "阀座直径";

        public const string SysBaseNjxs = "内件形式";

        public const string SysBaseZxjgLx = "执行机构类型";

        public const string SysBaseZyFs = "作用方式";

        public const string SysBaseZxqXh = "执行器型号";

        public const string SysBaseFlbz = "法兰标准";

        public const string SysBaseDhBz = "对焊标准";

        public const string SysBaseLjBz = "连接标准";

        public const string SysBaseSlxh = "手轮型号";

        public const string SysBaseXc = "行程";

        public const string SysBaseSrQy = "输入气源";

        /// <summary>
        /// The material categories for body, stem, plug, seat, seal ring and packing all end in 材质.
        /// The group starting at SysBaseBwf lists accessories, none with that suffix.
        /// </summary>
        public const string SysBaseFtFg = "阀体材质";

        public const string SysBaseFg = "阀杆材质";

        public const string SysBaseNx = "阀芯材质";

        public const string SysBaseFz = "阀座材质";

        public const string SysBaseMfh = "密封环材质";

        public const string SysBaseTl = "填料材质";

        public const string SysBaseBwf = "保位阀";

        public const string SysBaseDwq = "定位器";

        public const string SysBaseCqg = "储气罐";

        public const string SysBaseDcf = "电磁阀";

        public const string SysBaseDxt = "大小头";

        public const string SysBaseFdq = "放大器";

        public const string SysBaseJcj = "加长件";

        public const string SysBaseJyf = "减压阀";

        public const string SysBaseKpf = "快排阀";

        public const string SysBaseLng = "冷凝罐";

        public const string SysBasePjfl = "配对法兰";

        public const string SysBaseQkf = "气控阀";

        public const string SysBaseSrt = "散热片";

        public const string SysBaseXwkg = "限位开关";

        public const string SysBaseZhj = "组合件";

        public const string SysBaseSl = "手轮";

        public const string SysBaseFhz = "防护罩";

        #endregion

        #region

        /// <summary>
        /// FjName and FJGg hold the name and specification captions.
        /// </summary>
        public const string FjName = "名称";

        public const string FJGg = "规格";

        #endregion


        #region

        /// <summary>
        /// Captions for the calculation form's groups, labels, buttons and column headings. Some
        /// lbl constants end in a colon and others do not, so the exact text differs between them.
        /// </summary>
        public const string gbjz = "介质";

        public const string lblJzLx = "介质类型:";

        public const string lblJzMc = "介质名称:";

        public const string gpkjq = "快捷区";

        public const string lblYlDw = "压力单位:";

        public const string lblCcdw = "尺寸单位:";

        public const string lblYhYc = "阀后压差:";

        public const string gpAutoInput = "自动输入";

        public const string btnZqTempSet = "蒸汽温度设定";

        public const string BtnZqPressSet = "蒸汽压力设定";

        public const string btnMdSet = "密度设定";

        public const string btnNdSet = "粘度设定";

        public const string BtnGcCs = "过程参数";

        public const string gpKdSet = "开度设置";

        public const string btnClear = "清除数据";

        public const string btnJs = "计算";

        /// <summary>
        /// txtGd and txtdw share the value 单位 with txtLtSjDw, txtGyCsDw and Dw. Changing one of
        /// them leaves the others as they are.
        /// </summary>
        public const string txtGd = "单位";
        public const string txtdw = "单位";
        public const string txtGdCc = "管道尺寸";

        public const string txtGdgg = "管道规格";

        public const string txtwj = "外壁";

        public const string txtbh = "壁厚";

        public const string txtLtSj = "流体数据";

        public const string lblLtSj = "流体数据";

        public const string txtLtSjDw = "单位";

        /// <summary>
        /// txtMaxLl to txtRyLl and txtMax to txtRy hold the same four texts for maximum, normal,
        /// minimum and arbitrary flow.
        /// </summary>
        public const string txtMaxLl = "最大流量";

        public const string txtZcLl = "正常流量";

        public const string txtMinLl = "最小流量";

        public const string txtRyLl = "任意流量";

        public const string txtJzll = "介质流量";

        public const string txtfqyl = "阀前压力";

        public const string txtfhyl = "阀后压力";

        public const string txtjzwd = "介质温度";

        public const string txtJzmd = "介质密度";

        public const string txtydnd = "运动粘度";

        public const string txtbhzqy = "饱和蒸汽压";

        public const string txtFmlx = "阀门类型";

        public const string lblFmCs = "阀门参数";

        public const string txtfmxh = "阀门型号";

        public const string txtllts = "流量特性";

        public const string txtGcTjNj = "公称通径";

        public const string txtFxCc = "阀芯尺寸";

        public const string lblJsJg = "计算结果";

        public const string txtGyCs = "工艺参数";

        public const string txtGyCsDw = "单位";

        public const string txtMax = "最大流量";

        public const string txtZc = "正常流量";

        public const string txtMin = "最小流量";

        public const string txtRy = "任意流量";

        /// <summary>
        /// Each unit caption follows its quantity: Cv for rated and calculated Cv, % for opening,
        /// dBA for noise and m/s for velocity.
        /// </summary>
        public const string txtEdCv = "额定CV";

        public const string txtCvDw = "Cv";

        public const string txtJsCvZ = "计算CV值";

        public const string txtJsCvZDw = "Cv";

        public const string txtLlKd = "流量开度";

        public const string txtLlKdDw = "%";

        public const string txtZs = "噪声";

        public const string txtZsDw = "dBA";

        public const string txtLs = "流速";

        public const string txtLsDw = "m/s";

        public const string gpts = "提示区";

        public const string lblMaxLl = "最大流量:";

        public const string lblZcLl = "正常流量:";

        public const string lblMinLl = "最小流量";

        /// <summary>
        /// XzMess is a question: it says the pipe bore and the valve bore differ and asks whether
        /// to correct them.
        /// </summary>
        public const string XzMess = "管道通径与阀门通径不一致,是否修正?";

        public const string lblRyLl = "任意流量";

        #endregion


        #region

        /// <summary>
        /// Field captions for a stored or printed record. Most come in sets of maximum, minimum and
        /// normal for one quantity. Every name in this region starts with P except RdYlDw, Dw and
        /// DwName.
        /// </summary>
        public const string PZzXh = "自增序号";

        public const string PKhName = "客户";

        /// <summary>
        /// Compressibility factor is the only quantity here with a fourth, arbitrary entry,
        /// PYsXsRy.
        /// </summary>
        public const string PYsXsMax = "最大压缩系数";
        public const string PYsXsMin = "最小压缩系数";
        public const string PYsXsRy = "任意压缩系数";
        public const string PYsXsZc = "正常压缩系数";
        public const string PMaxStandardDensity = "最大标准密度";
        public const string PMinStandardDensity = "最小标准密度";
        public const string PNormalStandardDensity = "正常标准密度";
        public const string PMaxCzMd = "最大操作密度";
        public const string PMinCzMd = "最小操作密度";
        public const string PNormalCzMd = "正常操作密度";
        public const string PMaxMolecularWeight = "最大分子量";
        public const string PMinMolecularWeight = "最小分子量";
        public const string PNormalMolecularWeight = "正常分子量";
        public const string PMaxGravity = "最大比重";
        public const string PMinGravity = "最小比重";
        public const string PNormalGravity = "正常比重";
        /// <summary>
        /// From KC to XTP, each caption joins a Chinese maximum, minimum or normal prefix to an
        /// English coefficient symbol.
        /// </summary>
        public const string PMaxKC = "最大KC";
        public const string PMinKC = "最小KC";
        public const string PNormalKC = "正常KC";
        public const string PMaxDip = "最大DP";
        public const string PMinDip = "最小DP";
        public const string PNormalDip = "正常DP";
        public const string PMaxDPC = "最大DPC";
        public const string PMinDPC = "最小DPC";
        public const string PNormalDPC = "正常DPC";
        public const string PMaxFLP = "最大FLP";
        public const string PMinFLP = "最小FLP";
        public const string PNormalFLP = "正常FLP";
        public const string PMaxFP = "最大FP";
        public const string PMinFP = "最小FP";
        public const string PNormalFP = "正常FP";
        public const string PMaxREV = "最大REV";
        public const string PMinREV = "最小REV";
        public const string PNormalREV = "正常REV";
        public const string PMaxX = "最大X";
        public const string PMinX = "最小X";
        public const string PNormalX = "正常X";
        /// <summary>
        /// Noise and velocity messages are also kept per flow case, separate from the numeric PZs
        /// and PLs captions further down.
        /// </summary>
        public const string PMaxZsMess = "最大噪声信息";
        public const string PMinZsMess = "最小噪声信息";
        public const string PNormalZsMess = "正常噪声信息";
        public const string PMaxLsMess = "最大流速信息";
        public const string PMinLsMess = "最小流速信息";
        public const string PNormalLsMess = "正常流速信息";
        public const string PMaxY = "最大Y";
        public const string PMinY = "最小Y";
        public const string PNormalY = "正常Y";
        public const string PMaxZ = "最大Z";
        public const string PMinZ = "最小Z";
        public const string PNormalZ = "正常Z";
        public const string PMaxK = "最大K";
        public const string PMinK = "最小K";
        public const string PNormalK = "正常K";
        public const string PMaxMo = "最大MO";
        public const string PMinMo = "最小MO";
        public const string PNormalMo = "正常MO";
        public const string PMaxPC = "最大PC";
        public const string PMinPC = "最小PC";
        public const string PNormalPC = "正常PC";
        public const string PMaxVV = "最大VV";
        public const string PMinVV = "最小VV";
        public const string PNormalVV = "正常VV";
        public const string PMaxPV = "最大PV";
        public const string PMinPV = "最小PV";
        public const string PNormalPV = "正常PV";
        public const string PMaxFF = "最大FF";
        public const string PMinFF = "最小FF";
        public const string PNormalFF = "正常FF";
        public const string PMaxDPT = "最大DPT";
        public const string PMinDPT = "最小DPT";
        public const string PNormalDPT = "正常DPT";
        public const string PMaxXTP = "最大XTP";
        public const string PMinXTP = "最小XTP";
        public const string PNormalXTP = "正常XTP";
        public const string PZzYh = "最终用户";
        /// <summary>
        /// PItemName repeats ItemName, PLjyl repeats PCriticalPress, PFxNj repeats SysBaseFzZj, and
        /// PSlxh repeats SysBaseSl, so the same caption is declared more than once.
        /// </summary>
        public const string PItemName = "项目名称";
        public const string PFmMc = "阀门名称";
        public const string PGdBh = "管道编号";
        public const string PWeihao = "位号";
        public const string PWhName = "位号名称";
        public const string Pwj = "外径";
        public const string Pbh = "壁厚";
        public const string Pxh = "序号";
        public const string PEcv = "额定CV";
        public const string Pyongtu = "用途";
        public const string PIndex = "项目排序";
        public const string PItemWhCount = "项目位号数";
        public const string Pamount = "数量";
        public const string PCountry = "国家";
        /// <summary>
        /// Inquiry and quotation number captions sit beside those for customer, country and end
        /// user.
        /// </summary>
        public const string PInquiryNo = "询价单号";
        public const string PQuotationNo = "报价单号";
        public const string PJzLx = "介质类型";
        public const string PJzMc = "介质名称";
        public const string PJzMcOut = "介质名称输出";
        public const string PFmXh = "阀门型号";
        /// <summary>
        /// RdYlDw lacks the P prefix of its neighbours but belongs to this region, as the pressure
        /// unit caption.
        /// </summary>
        public const string RdYlDw = "压力单位";
        public const string PRdCcDw = "尺寸单位";
        public const string PFxNj = "阀座直径";
        public const string PLlTx = "流量特性";
        public const string PGcTj = "公称通径";
        public const string PGdCc = "管道尺寸";
        public const string PGdGg = "管道规格";
        public const string PLjyl = "临界压力";
        public const string PFmLx = "阀门类型";
        public const string PJzLlDw = "介质流量单位";
        public const string PJzLlMax = "最大介质流量";
        public const string PJzLlZc = "正常介质流量";
        public const string PJzLlMin = "最小介质流量";
        public const string PFqYlDw = "阀前压力单位";
        public const string PFqYlMax = "最大阀前压力";
        public const string PFqYlZc = "正常阀前压力";
        public const string PFqYlMin = "最小阀前压力";
        public const string PBhzqyMax = "最大饱和蒸汽压";
        public const string PBhzqyMin = "最小饱和蒸汽压";
        public const string PBhzqyZc = "正常饱和蒸汽压";
        public const string PFhYlDw = "阀后压力单位";
        public const string PYcDw = "压差单位";
        public const string PFhYlMax = "最大阀后压力";
        public const string PFhYlMin = "最小阀后压力";
        public const string PFhYlZc = "正常阀后压力";
        /// <summary>
        /// PSl holds the self-operated handwheel caption while PSlxh holds plain handwheel, so the
        /// two carry different text.
        /// </summary>
        public const string PSl = "自力式手轮";
        public const string PFhz = "防护罩";
        public const string PYcMax = "最大压差";
        public const string PYcMin = "最小压差";
        public const string PYcZc = "正常压差";
        public const string PYdNdDw = "运动粘度单位";
        public const string PYdNdMax = "最大运动粘度";
        public const string PYdNdZc = "正常运动粘度";
        public const string PYdNdMin = "最小运动粘度";
        public const string PJzWdDw = "介质温度单位";
        public const string PJzWdMax = "最大介质温度";
        public const string PJzWdZc = "正常介质温度";
        public const string PJzWdMin = "最小介质温度";
        public const string PJzMdDw = "介质密度单位";
        /// <summary>
        /// Medium property captions: standard density, critical pressure, operating density,
        /// formula, adiabatic index, molecular weight and gravity, plus the FL, FLP and KC symbols.
        /// </summary>
        public const string PStandardDensity = "标准密度";
        public const string PCriticalPress = "临界压力";
        public const string PCzMd = "操作密度";
        public const string PFormula = "分子式";
        public const string PSpecificHeatRatio = "绝热指数";
        public const string PMolecularWeight = "分子量";
        public const string PGravity = "比重";
        public const string PFL = "FL";
        public const string PFLP = "FLP";
        public const string PKC = "KC";
        public const string PJzMdMax = "最大介质密度";
        public const string PJzMdMin = "最小介质密度";
        public const string PJzMdZc = "正常介质密度";
        public const string PLsMax = "最大流速";
        public const string PLsMin = "最小流速";
        public const string PLsZc = "正常流速";
        public const string PJsCvMax = "最大计算CV";
        public const string PJsCvMin = "最小计算CV";
        public const string PJsCvZc = "正常计算CV";
        public const string PKdMax = "最大流量开度";
        public const string PKdZc = "正常流量开度";
        public const string PKdMin = "最小流量开度";
        public const string PZsMax = "最大噪声";
        public const string PZsMin = "最小噪声";
        public const string PZsZc = "正常噪声";
        /// <summary>
        /// Leakage and test captions: leakage amount, test medium, test pressure difference,
        /// leakage class and shut-off pressure difference.
        /// </summary>
        public const string PXll = "泄漏量";
        public const string PSyJz = "试验介质";
        public const string PSyYc = "试验压差";
        public const string PXlDj = "泄漏等级";
        public const string PGbYc = "关闭压差";
        public const string PFmZl = "阀门形式";
        public const string PGcYl = "公称压力";
        public const string PLjFs = "连接方式";
        public const string PFlBz = "法兰标准";
        public const string PMfmxs = "密封面形式";
        public const string PDp = "垫片";
        public const string PJgj = "紧固件";
        public const string PFgLx = "阀盖类型";
        public const string PLx = "流向";
        public const string PNjZl = "内件种类";
        public const string PNjXs = "内件形式";

        public const string PFt = "阀体材质";

        public const string PFg = "阀杆材质";

        public const string PNx = "阀芯材质";

        public const string PMfh = "密封环材质";

        public const string PTl = "填料材质";

        public const string PFz = "阀座材质";

        /// <summary>
        /// Actuator captions split pneumatic, electric and self-operated actuators, followed by
        /// rated stroke and handwheel.
        /// </summary>
        public const string PZxqLx = "执行器类型";

        public const string PQdZxqXh = "气动执行器";

        public const string PDdZxqXh = "电动执行器";

        public const string PZlsZxq = "自力式执行器";

        public const string PEdXc = "额定行程";

        public const string PSlxh = "手轮";

        /// <summary>
        /// Dw holds the unit heading, while DwName holds the quantity unit 套 itself rather than a
        /// heading.
        /// </summary>
        public const string Dw = "单位";

        public const string DwName = "套";

        /// <summary>
        /// Accessory captions. The positioner, pressure-reducing valve and solenoid valve also have
        /// brand captions, and the positioner has input-signal and action captions.
        /// </summary>
        public const string PDwq = "定位器";

        public const string PDwqBrand = "定位器品牌";

        public const string PDwqSrXh = "定位器输入信号";

        public const string PDwqZyFs = "定位器作用方式";

        public const string PJyF = "减压阀";

        public const string PJyFBrand = "减压阀品牌";

        public const string PDcf = "电磁阀";

        public const string PDcfBrand = "电磁阀品牌";

        public const string PBanlanced = "是否平衡";

        public const string PXwKg = "限位开关";

        public const string PFdq = "放大器";

        public const string PBwF = "保位阀";

        public const string PQkf = "气控阀";

        public const string PKpf = "快排阀";

        public const string PCqG = "储气罐";

        public const string PFwBsq = "阀位变送器";

        public const string PPdFl = "配对法兰";

        public const string PDxt = "大小头";

        public const string PSrP = "散热片";

        public const string PLng = "冷凝罐";

        public const string PJcj = "加长件";

        public const string PZhj = "组合件";

        /// <summary>
        /// PSjPress and PSjTemp hold the design pressure and design temperature captions.
        /// </summary>
        public const string PSjPress = "设计压力";

        public const string PSjTemp = "设计温度";

        #endregion

    }
}
