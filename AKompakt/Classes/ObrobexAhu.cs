namespace AKompakt.Classes
{
    using AKompakt.Enums;
    using AKompakt.Structures;

    /// <summary>
    /// The unit being selected: its selection and its calculated data. The static fields hold the
    /// current selection for the unit code: the constructor sets the options, and the exchanger
    /// and fan calculations set what they were given.
    /// </summary>
    public class ObrobexAhu
    {
        public static string _heatExchCalcString;
        public static string _inputPower;
        public static string _waterheaterCalcString;
        public static RotorWave _rotorWave;
        public static string _compressorTypeRHPfromDllWinter;
        public static string _compressorTypeRHPfromDllSummer;
        public static AhuType ahuType;
        public static AhuClass ahuClass;
        public static FilterClass _filterClassSupply;
        public static FilterClass _filterClassExhaust;
        public static AhuVersion ahuVersion;
        public static AhuHeater ahuHeater;
        public static AhuInspSide ahuInspSide;
        public static AhuController ahuController;
        public static double _elHeatPower;
        public static int _waterheaterId;
        public static double _elPreHeatPower;
        public static int _DHCWid;
        public static int _DCFid;
        public static string _dhCode;
        public static bool _isChangeOver;

        /// <summary>
        /// Gets the select unit data.
        /// </summary>
        public SelectUnitData SelectUnitData { get; private set; }

        /// <summary>
        /// Gets the calculation unit data.
        /// </summary>
        public CalculationUnitData CalculationUnitData { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObrobexAhu"/> class.
        /// </summary>
        public ObrobexAhu(SelectUnitData selectUnitData)
        {
            this.SelectUnitData = selectUnitData;
            this.CalculationUnitData = new CalculationUnitData();
            AhuOptionsData options = selectUnitData.AhuOptionsData;
            ahuType = options.AhuType;
            ahuClass = options.AhuClass;
            ahuVersion = options.AhuVersion;
            ahuHeater = options.AhuHeater;
            ahuInspSide = options.AhuInspSide;
            ahuController = options.AhuController;
            _rotorWave = options.RotorWave;
            _filterClassSupply = options.FilterClassSupply;
            _filterClassExhaust = options.FilterClassExhaust;
        }
    }
}
