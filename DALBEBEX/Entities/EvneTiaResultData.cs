/*
 * Holds the inputs and results of one counterflow total heat exchanger calculation as plain
 * get/set properties over private fields. The data fall into groups: project, season, material and
 * model; block geometry, weight and price; and air states before and after exchange plus face
 * velocity, pressure drop, efficiencies and condensation for each side. Only InitialWidth and
 * TotalPrice are computed on read, from the stored block count, block width, bypass width and
 * per-block price. Every other property hands back exactly what was last assigned, with no checks,
 * conversions or links between fields. Values can therefore be set in any order.
 */
using DALBEBEX.Enums;
using System.Runtime.CompilerServices;


namespace DALBEBEX.Entities
{
    /// <summary>
    /// カウンターフロー全熱交換換気扇の解析結果データを格納するモデルクラスです。
    /// </summary>
    public class EvneTiaResultData
    {
        #region フィールド


        /// <summary>
        /// Stays null until a caller assigns ProjectInfo; nothing in this class sets it.
        /// </summary>
        private EvneTiaProjectInfo _projectInfo;

        /// <summary>
        /// Until Season is assigned, this holds the enum's zero value, whichever member that is.
        /// </summary>
        private DALBEBEX.Enums.Season _season;

        /// <summary>
        /// Like _season, starts at the enum's zero value until BypassType is set. Its value does
        /// not feed InitialWidth, which adds Bypass whatever this says.
        /// </summary>
        private BypassType _bypassType;

        /// <summary>
        /// Starts at the MaterialType enum's zero value until assigned.
        /// </summary>
        private DALBEBEX.Enums.MaterialType _materialType;

        /// <summary>
        /// Null until Model is assigned.
        /// </summary>
        private EvneTiaModel _model;

        /// <summary>
        /// Exposed as BarometricPressure, in hPa per that property's doc. It is stored
        /// independently of _heightAboveSeaLevel: setting the altitude does not change the
        /// pressure, so a caller must keep the two consistent.
        /// </summary>
        private double _finalBarometricPress;

        /// <summary>
        /// Altitude in metres, read and written as given; nothing here derives pressure from it.
        /// </summary>
        private double _heightAboveSeaLevel;

        /// <summary>
        /// Null until DescriptionCode is assigned, so readers of a fresh instance get null, not an
        /// empty string.
        /// </summary>
        private string _descriptionCode;

        /// <summary>
        /// Multiplier in both computed properties. Zero makes InitialWidth equal Bypass and
        /// TotalPrice zero, and a negative count gives negative results, because no range is
        /// enforced.
        /// </summary>
        private int _numberOfBlocks;

        /// <summary>
        /// Width of one block in mm; InitialWidth multiplies it by _numberOfBlocks.
        /// </summary>
        private double _eachBlockWidth;

        /// <summary>
        /// Backs Width, which is set and read on its own. InitialWidth never reads this field, so
        /// Width and InitialWidth can disagree unless the caller keeps them aligned.
        /// </summary>
        private double _width;
        /// <summary>
        /// Bypass width in mm, added once to the block total in InitialWidth.
        /// </summary>
        private double _bypass;

        /// <summary>
        /// Per-block weight; unlike price, no property derives a total from it.
        /// </summary>
        private double _weightPerBlock;

        /// <summary>
        /// TotalWeight is stored, not computed, so it does not track changes to _weightPerBlock or
        /// _numberOfBlocks.
        /// </summary>
        private double _totalWeight;

        /// <summary>
        /// Held as decimal so TotalPrice is exact base-10 arithmetic with no binary rounding.
        /// </summary>
        private decimal _pricePerBlock;

        /// <summary>
        /// Null until License is assigned.
        /// </summary>
        private EvneTiaLicenseInfo _license;

        /// <summary>
        /// With _acAirflow and the _before* fields, backs the IS_* properties: standard and actual
        /// airflow and the air state before exchange.
        /// </summary>
        private double _stAirflow;

        private double _acAirflow;

        private double _beforeTemper;

        private double _beforeMOA;

        private double _beforeRelHumid;

        private double _beforeEnthalpy;


        /// <summary>
        /// Start of the fields behind the OS_* properties, the supply-side state after exchange.
        /// This group has only an actual airflow and no standard airflow.
        /// </summary>
        private double _osAirFlow;

        private double _osTemperature;

        private double _osMOA;

        private double _osRelHumid;

        private double _osEnthalpy;


        /// <summary>
        /// The _ie* fields back the IE_* properties, which hold the exhaust-side state before
        /// exchange. They are a separate group from the IS_* properties, which read the _stAirflow,
        /// _acAirflow and _before* fields.
        /// </summary>
        private double _ieStAirFlow;

        private double _ieAcAirFlow;

        private double _ieTemperature;

        private double _ieMOA;

        private double _ieRelHumid;

        private double _ieEnthalpy;


        /// <summary>
        /// Backs the OE_* properties, the exhaust-side state after exchange. Like the OS group, it
        /// has only an actual airflow.
        /// </summary>
        private double _oeAirFlow;

        private double _oeTemperature;

        private double _oeMOA;

        private double _oeRelHumid;

        private double _oeEnthalpy;


        /// <summary>
        /// The _des* fields back the DS_* properties (supply side), and the _dev* fields below back
        /// the matching DE_* properties (exhaust side).
        /// </summary>
        private double _desVelocity;

        private double _desPressureLoss;

        /// <summary>
        /// Each side keeps a Dry and a Wet value for exchange efficiency and for heat recovery; the
        /// Wet ones are the enthalpy-based figures according to the property docs.
        /// </summary>
        private double _desExchangerDry;

        private double _desExchangerWet;

        private double _desHeatRecoveryDry;

        private double _desHeatRecoveryWet;

        /// <summary>
        /// First of the exhaust-side counterparts of the _des* fields above, in the same order.
        /// </summary>
        private double _devVelocity;

        private double _devPressureLoss;

        private double _devExchangerDry;

        private double _devExchangerWet;

        private double _devHeatRecoveryDry;

        private double _devHeatRecoveryWet;

        /// <summary>
        /// Backs DS_Condansation; _condAmountInCoreExhaust below backs DE_Condansation. Both are in
        /// g/h per the property docs.
        /// </summary>
        private double _condAmountInCoreSupply;

        private double _condAmountInCoreExhaust;

        #endregion //フィールド

        #region プロパティ

        /// <summary>
        /// プロジェクトの情報を取得/設定します。
        /// </summary>
        /// <value>プロジェクト情報。</value>
        public EvneTiaProjectInfo ProjectInfo
        {
            // Every accessor in this class carries NoInlining, so the JIT keeps each get and set
            // as a real method call instead of folding it into the caller.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _projectInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _projectInfo = value; }
        }

        /// <summary>
        /// 計算対象とする季節を取得/設定します。
        /// </summary>
        /// <value>季節。</value>
        public DALBEBEX.Enums.Season Season
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _season; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _season = value; }
        }

        /// <summary>
        /// バイパスの有無を取得/設定します。
        /// </summary>
        /// <value>バイパス有り/無し。</value>
        public BypassType BypassType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bypassType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _bypassType = value; }
        }

        /// <summary>
        /// 熱交換素子の材質を取得/設定します。
        /// </summary>
        /// <value>PS/NE。</value>
        public DALBEBEX.Enums.MaterialType MaterialType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _materialType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _materialType = value; }
        }

        /// <summary>
        /// 全熱交換器モデルの情報を取得/設定します。
        /// </summary>
        /// <value>モデル情報。</value>
        public EvneTiaModel Model
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _model; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _model = value; }
        }

        /// <summary>
        /// 気圧を取得/設定します。
        /// </summary>
        /// <value>気圧 [hpa]。</value>
        public double BarometricPressure
        {
            // Reads and writes _finalBarometricPress; the property name differs from the field
            // name.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _finalBarometricPress; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _finalBarometricPress = value; }
        }

        /// <summary>
        /// 海抜高度を取得/設定します。
        /// </summary>
        /// <value>高度[m]。</value>
        public double HeightAboveSeaLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _heightAboveSeaLevel; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _heightAboveSeaLevel = value; }
        }

        /// <summary>
        /// 詳細型番を取得/設定します。
        /// </summary>
        /// <value>型番。</value>
        public string DescriptionCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _descriptionCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _descriptionCode = value; }
        }

        /// <summary>
        /// 全熱交換器に組み込まれた素子ブロックの数を取得/設定します。
        /// </summary>
        /// <value>素子ブロック数。</value>
        public int NumberOfBlocks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _numberOfBlocks; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _numberOfBlocks = value; }
        }

        /// <summary>
        /// 素子ブロックの幅を取得/設定します。
        /// </summary>
        /// <value>素子ブロックの幅 [mm]。</value>
        public double EachBlockWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _eachBlockWidth; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _eachBlockWidth = value; }
        }

        /// <summary>
        /// 素子ブロックが組み込まれた全体の幅（Width+Bypass）を取得します。
        /// </summary>
        /// <value>素子ブロック+バイパスの幅 [mm]。</value>
        public double InitialWidth
        {
            // Read-only and computed on each read, so it always reflects the current block count,
            // block width and bypass, and never reads Width.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The int count is widened to double before multiplying. Example: 3 blocks of 300
                // mm with a 100 mm bypass give 300 * 3 + 100 = 1000 mm.
                return this.EachBlockWidth * this.NumberOfBlocks + this.Bypass;
            }
        }

        /// <summary>
        /// 素子ブロック(バイパスを除く）の幅を取得/設定します。
        /// </summary>
        /// <value>素子ブロック部分の幅 [mm]。</value>
        public double Width
        {
            // Stored value only. InitialWidth does not use it, and setting it does not change
            // NumberOfBlocks or EachBlockWidth.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _width; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _width = value; }
        }

        /// <summary>
        /// バイパス部分の幅を取得/設定します。
        /// </summary>
        /// <value>バイパスの幅 [mm]。</value>
        public double Bypass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bypass; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _bypass = value; }
        }

        /// <summary>
        /// 素子ブロック1個当たりの重量を取得/設定します。
        /// </summary>
        /// <value>素子ブロック1個当たりの重量[kg]。</value>
        public double WeightPerBlock
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _weightPerBlock; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _weightPerBlock = value; }
        }

        /// <summary>
        /// 全熱交換器全体の重量を取得/設定します。
        /// </summary>
        /// <value>全体の重量[kg]。</value>
        public double TotalWeight
        {
            // Plain stored value. Callers that change the block count or per-block weight must
            // update it themselves.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _totalWeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _totalWeight = value; }
        }

        /// <summary>
        /// 素子ブロック1個当たりの価格を取得/設定します。
        /// </summary>
        /// <value>素子ブロック1個当たりの価格。</value>
        public decimal PricePerBlock
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pricePerBlock; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _pricePerBlock = value; }
        }

        /// <summary>
        /// 素子ブロック全体の価格を取得します。
        /// </summary>
        /// <value>素子ブロック全体の価格。</value>
        public decimal TotalPrice
        {
            // The int count converts implicitly to decimal, and the product is recomputed on each
            // read. Example: 4 blocks at 12.50 give 50.00. A product past decimal's range throws
            // OverflowException from this getter.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.NumberOfBlocks * this.PricePerBlock; }
        }

        /// <summary>
        /// 全熱素子ブロックのライセンス対応情報を取得/設定します。
        /// </summary>
        /// <value>ライセンス情報。</value>
        public EvneTiaLicenseInfo License
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _license; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _license = value; }
        }

        /// <summary>
        /// 標準風量を取得/設定します。
        /// </summary>
        /// <value>標準風量[m^3/h]。</value> 
        public double IS_StandardAirflow
        {
            // Reads _stAirflow; the IS_* group uses the _stAirflow, _acAirflow and _before* fields
            // rather than fields with an _is prefix.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _stAirflow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _stAirflow = value; }
        }

        /// <summary>
        /// 実風量を取得/設定します。
        /// </summary>
        /// <value>実風量[m^3/h]。</value> 
        public double IS_ActualAirflow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _acAirflow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _acAirflow = value; }
        }

        /// <summary>
        /// 熱交換前の温度を取得/設定します。
        /// </summary>
        /// <value>熱交換前温度[°C]。</value> 
        public double IS_TemperatureBeforeHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _beforeTemper; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _beforeTemper = value; }
        }

        /// <summary>
        /// 熱交換前の水分量を取得/設定します。
        /// </summary>
        /// <value>熱交換前水分量[g/kg]。</value> 
        public double IS_WaterContentBeforeHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _beforeMOA; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _beforeMOA = value; }
        }

        /// <summary>
        /// 熱交換前の相対湿度を取得/設定します。
        /// </summary>
        /// <value>熱交換前相対湿度[%]。</value> 
        public double IS_RelativeHumidityBeforeHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _beforeRelHumid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _beforeRelHumid = value; }
        }

        /// <summary>
        /// 熱交換前のエンタルピーを取得/設定します。
        /// </summary>
        /// <value>熱交換前エンタルピー[kJ/kg]。</value>
        public double IS_EnthalpyBeforeHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _beforeEnthalpy; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _beforeEnthalpy = value; }
        }

        /// <summary>
        /// 供給側の実風量を取得/設定します。
        /// </summary>
        /// <value>供給側の実風量。</value>
        public double OS_ActualAirflow
        {
            // Supply-side actual airflow after exchange; its doc gives no unit, unlike
            // IS_ActualAirflow.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _osAirFlow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _osAirFlow = value; }
        }

        /// <summary>
        /// 供給側の熱交換後温度を取得/設定します。
        /// </summary>
        /// <value>供給側の熱交換後温度[°C]。</value>
        public double OS_TemperatureAfterHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _osTemperature; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _osTemperature = value; }
        }

        /// <summary>
        /// 供給側の熱交換後水分量を取得/設定します。
        /// </summary>
        /// <value>供給側の熱交換後水分量[g/kg]。</value>
        public double OS_WaterContentAfterHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _osMOA; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _osMOA = value; }
        }

        /// <summary>
        /// 供給側の熱交換後相対湿度を取得/設定します。
        /// </summary>
        /// <value>供給側の熱交換後相対湿度[%]。</value>
        public double OS_RelativeHumidityAfterHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _osRelHumid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _osRelHumid = value; }
        }

        /// <summary>
        /// 供給側の熱交換後エンタルピーを取得/設定します。
        /// </summary>
        /// <value>供給側の熱交換後エンタルピー[kJ/kg]。</value>
        public double OS_EnthalpyAfterHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _osEnthalpy; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _osEnthalpy = value; }
        }

        /// <summary>
        /// 排気側の標準風量を取得/設定します。
        /// </summary>
        /// <value>排気側の標準風量[m^3/h]。</value> 
        public double IE_StandardAirflow
        {
            // Start of the IE_* group, which mirrors the six IS_* properties field for field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ieStAirFlow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ieStAirFlow = value; }
        }

        /// <summary>
        /// 排気側の実風量を取得/設定します。
        /// </summary>
        /// <value>排気側の実風量[m^3/h]。</value> 
        public double IE_ActualAirflow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ieAcAirFlow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ieAcAirFlow = value; }
        }

        /// <summary>
        /// 熱交換前温度を取得/設定します。
        /// </summary>
        /// <value>排気側の熱交換前温度[°C]。</value> 
        public double IE_TemperatureBeforeHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ieTemperature; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ieTemperature = value; }
        }

        /// <summary>
        /// 熱交換前水分量を取得/設定します。
        /// </summary>
        /// <value>排気側の熱交換前水分量[g/kg]。</value> 
        public double IE_WaterContentBeforeHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ieMOA; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ieMOA = value; }
        }

        /// <summary>
        /// 熱交換前相対湿度を取得/設定します。
        /// </summary>
        /// <value>排気側の熱交換前相対湿度[%]。</value> 
        public double IE_RelativeHumidityBeforeHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ieRelHumid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ieRelHumid = value; }
        }

        /// <summary>
        /// 熱交換前エンタルピーを取得/設定します。
        /// </summary>
        /// <value>排気側の熱交換前エンタルピー[kJ/kg]。</value> 
        public double IE_EnthalpyBeforeHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ieEnthalpy; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ieEnthalpy = value; }
        }


        /// <summary>
        /// 排気側の実風量を取得/設定します。
        /// </summary>
        /// <value>排気側の実風量[m^3/h]。</value> 
        public double OE_ActualAirflow
        {
            // Exhaust-side counterpart of OS_ActualAirflow, backed by _oeAirFlow.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _oeAirFlow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _oeAirFlow = value; }
        }

        /// <summary>
        /// 熱交換後温度を取得/設定します。
        /// </summary>
        /// <value>排気側の熱交換後温度[°C]。</value> 
        public double OE_TemperatureAfterHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _oeTemperature; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _oeTemperature = value; }
        }

        /// <summary>
        /// 熱交換後水分量を取得/設定します。
        /// </summary>
        /// <value>排気側の熱交換後水分量[g/kg]。</value> 
        public double OE_WaterContentAfterHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _oeMOA; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _oeMOA = value; }
        }

        /// <summary>
        /// 熱交換後相対湿度を取得/設定します。
        /// </summary>
        /// <value>排気側の熱交換後相対湿度[%]。</value> 
        public double OE_RelativeHumidityAfterHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _oeRelHumid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _oeRelHumid = value; }
        }

        /// <summary>
        /// 熱交換後エンタルピーを取得/設定します。
        /// </summary>
        /// <value>排気側の熱交換後エンタルピー[kJ/kg]。</value> 
        public double OE_EnthalpyAfterHeatExchange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _oeEnthalpy; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _oeEnthalpy = value; }
        }

        /// <summary>
        /// 供給側の換気風速を取得/設定します。
        /// </summary>
        /// <value>供給側の換気風速[m/s]。</value> 
        public double DS_VelocityFace
        {
            // The DS_* and DE_* properties pair one-to-one with the same suffixes. Each pair is
            // two independent fields, so supply and exhaust values are set separately.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _desVelocity; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _desVelocity = value; }
        }

        /// <summary>
        /// 供給側の圧損を取得/設定します。
        /// </summary>
        /// <value>供給側の圧損[Pa]。</value> 
        public double DS_PressureDrop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _desPressureLoss; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _desPressureLoss = value; }
        }

        /// <summary>
        /// 供給側の絶対湿度効率を取得/設定します。
        /// </summary>
        /// <value>供給側の絶対湿度効率[%]。</value> 
        public double DS_ExchangeEfficiencyDry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _desExchangerDry; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _desExchangerDry = value; }
        }

        /// <summary>
        /// 供給側の絶対湿度効率(エンタルピー)を取得/設定します。
        /// </summary>
        /// <value>供給側の絶対湿度効率(エンタルピー)[%]。</value> 
        public double DS_ExchangeEfficiencyWet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _desExchangerWet; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _desExchangerWet = value; }
        }

        /// <summary>
        /// 供給側の顕熱効率を取得/設定します。
        /// </summary>
        /// <value>供給側の顕熱効率[%]。</value> 
        public double DS_HeatRecoveryDry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _desHeatRecoveryDry; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _desHeatRecoveryDry = value; }
        }

        /// <summary>
        /// 供給側の顕熱効率(エンタルピー）を取得/設定します。
        /// </summary>
        /// <value>供給側の顕熱効率(エンタルピー）[%]。</value> 
        public double DS_HeatRecoveryWet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _desHeatRecoveryWet; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _desHeatRecoveryWet = value; }
        }

        /// <summary>
        /// 排気側の換気風速を取得/設定します。
        /// </summary>
        /// <value>排気側の換気風速[m/s]。</value> 
        public double DE_VelocityFace
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _devVelocity; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _devVelocity = value; }
        }

        /// <summary>
        /// 排気側の圧損を取得/設定します。
        /// </summary>
        /// <value>排気側の圧損[Pa]。</value> 
        public double DE_PressureDrop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _devPressureLoss; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _devPressureLoss = value; }
        }

        /// <summary>
        /// 排気側の絶対湿度効率を取得/設定します。
        /// </summary>
        /// <value>排気側の絶対湿度効率[%]。</value> 
        public double DE_ExchangeEfficiencyDry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _devExchangerDry; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _devExchangerDry = value; }
        }

        /// <summary>
        /// 排気側の絶対湿度効率(エンタルピー)を取得/設定します。
        /// </summary>
        /// <value>排気側の絶対湿度効率(エンタルピー)[%]。</value> 
        public double DE_ExchangeEfficiencyWet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _devExchangerWet; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _devExchangerWet = value; }
        }

        /// <summary>
        /// 排気側の顕熱効率を取得/設定します。
        /// </summary>
        /// <value>排気側の顕熱効率[%]。</value> 
        public double DE_HeatRecoveryDry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _devHeatRecoveryDry; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _devHeatRecoveryDry = value; }
        }

        /// <summary>
        /// 排気側の顕熱効率(エンタルピー)を取得/設定します。
        /// </summary>
        /// <value>排気側の顕熱効率(エンタルピー)[%]。</value> 
        public double DE_HeatRecoveryWet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _devHeatRecoveryWet; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _devHeatRecoveryWet = value; }
        }

        /// <summary>
        /// 供給側の結露量を取得/設定します。
        /// </summary>
        /// <value>供給側の結露量[g/h]。</value> 
        public double DS_Condansation
        {
            // Backed by _condAmountInCoreSupply; the property name is spelled Condansation, and
            // callers must use that spelling.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _condAmountInCoreSupply; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _condAmountInCoreSupply = value; }
        }

        /// <summary>
        /// 排気側の結露量を取得/設定します。
        /// </summary>
        /// <value>排気側の結露量[g/h]。</value> 
        public double DE_Condansation
        {
            // Exhaust-side condensation, stored with no link to the supply-side figure or to the
            // air states above.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _condAmountInCoreExhaust; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _condAmountInCoreExhaust = value; }
        }
        #endregion //プロパティ
    }
}
