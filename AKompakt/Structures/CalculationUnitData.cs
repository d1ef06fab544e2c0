namespace AKompakt.Structures
{
    using AKompakt.Classes;
    using Newtonsoft.Json;

    /// <summary>
    /// The calculation unit data.
    /// </summary>
    public class CalculationUnitData
    {
        /// <summary>
        /// Gets the unit operation data.
        /// </summary>
        [JsonProperty(PropertyName = "UnitOperationData")]
        public UnitOperationData UnitOperationData { get; private set; }

        /// <summary>
        /// Gets the winter VD.
        /// </summary>
        [JsonProperty(PropertyName = "WinterVD")]
        public VentilatorData WinterVd { get; private set; }

        /// <summary>
        /// Gets the winter HED.
        /// </summary>
        [JsonProperty(PropertyName = "WinterHED")]
        public HeatExchangerData WinterHed { get; private set; }

        /// <summary>
        /// Gets the winter HCD.
        /// </summary>
        [JsonProperty(PropertyName = "WinterHCD")]
        public HeaterCoolerData WinterHcd { get; private set; }

        /// <summary>
        /// Gets the winter PPU.
        /// </summary>
        [JsonProperty(PropertyName = "WinterPPU")]
        public PpuData WinterPPU { get; private set; }

        /// <summary>
        /// Gets the winter PreHeater.
        /// </summary>
        [JsonProperty(PropertyName = "WinterPreHeater")]
        public PreHeaterData WinterPreHeater { get; private set; }

        /// <summary>
        /// Gets the winter DX.
        /// </summary>
        [JsonProperty(PropertyName = "WinterDX")]
        public FreonDxData WinterDX { get; private set; }

        /// <summary>
        /// Gets the winter duct changeover DHCW.
        /// </summary>
        [JsonProperty(PropertyName = "WinterDuctChangeoverDHCW")]
        public DuctChangeoverDhcwData WinterDuctChangeoverDHCW { get; private set; }

        /// <summary>
        /// Gets the summer VD.
        /// </summary>
        [JsonProperty(PropertyName = "SummerVD")]
        public VentilatorData SummerVd { get; private set; }

        /// <summary>
        /// Gets the summer HED.
        /// </summary>
        [JsonProperty(PropertyName = "SummerHED")]
        public HeatExchangerData SummerHed { get; private set; }

        /// <summary>
        /// Gets the summer HCD.
        /// </summary>
        [JsonProperty(PropertyName = "SummerHCD")]
        public HeaterCoolerData SummerHcd { get; private set; }

        /// <summary>
        /// Gets the summer PPU.
        /// </summary>
        [JsonProperty(PropertyName = "SummerPPU")]
        public PpuData SummerPPU { get; private set; }

        /// <summary>
        /// Gets the summer WCD.
        /// </summary>
        [JsonProperty(PropertyName = "SummerWCD")]
        public WaterCoolerData SummerWcd { get; private set; }

        /// <summary>
        /// Gets the summer DX.
        /// </summary>
        [JsonProperty(PropertyName = "SummerDX")]
        public FreonDxData SummerDX { get; private set; }

        /// <summary>
        /// Gets the summer duct changeover DHCW.
        /// </summary>
        [JsonProperty(PropertyName = "SummerDuctChangeoverDHCW")]
        public DuctChangeoverDhcwData SummerDuctChangeoverDHCW { get; private set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        [JsonProperty(PropertyName = "ErrorCode")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalculationUnitData"/> class.
        /// </summary>
        public CalculationUnitData()
        {
        }

        /// <summary>
        /// Set unit operation data.
        /// </summary>
        /// <param name="unitOperationData">
        /// The unit operation data.
        /// </param>
        internal void SetUnitOperationData(UnitOperationData unitOperationData)
        {
            // This stores the reference, so later changes to the passed object show through here.
            // EuroData reads UnitOperationData.WinterFlowPressData from this, so it must be set
            // before a EuroData is built from the unit.
            this.UnitOperationData = unitOperationData;
        }

        /// <summary>
        /// Set the winter mode adding a new instance for all calculation units.
        /// </summary>
        internal void SetWinterMode()
        {
            // Until this runs, the winter members hold nothing from the parameterless constructor.
            // Each call replaces all seven winter results with fresh instances, discarding earlier
            // values. The winter set has a pre-heater but no water cooler.
            this.WinterVd = new VentilatorData();
            this.WinterHed = new HeatExchangerData();
            this.WinterHcd = new HeaterCoolerData();
            this.WinterDX = new FreonDxData();
            this.WinterPPU = new PpuData();
            this.WinterPreHeater = new PreHeaterData();
            this.WinterDuctChangeoverDHCW = new DuctChangeoverDhcwData();
        }

        /// <summary>
        /// Set the summer mode adding a new instance for all calculation units.
        /// </summary>
        internal void SetSummerMode()
        {
            // This is the same reset for summer: seven fresh instances, and old summer results are
            // lost. Summer has a water cooler but no pre-heater entry. Neither method touches the
            // other season, so the two sets stay independent.
            this.SummerVd = new VentilatorData();
            this.SummerHed = new HeatExchangerData();
            this.SummerHcd = new HeaterCoolerData();
            this.SummerPPU = new PpuData();
            this.SummerWcd = new WaterCoolerData();
            this.SummerDX = new FreonDxData();
            this.SummerDuctChangeoverDHCW = new DuctChangeoverDhcwData();
        }
    }
}
