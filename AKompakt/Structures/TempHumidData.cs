namespace AKompakt.Structures
{
    using Newtonsoft.Json;

    /// <summary>
    /// The temperature humidity data.
    /// </summary>
    public class TempHumidData
    {
        // Temperature and humidity inputs.

        /// <summary>
        /// The outside temperature.
        /// </summary>
        [JsonProperty(PropertyName = "OutdoorTemp")]
        public double OutdoorTemp;

        /// <summary>
        /// The outside humidity.
        /// </summary>
        [JsonProperty(PropertyName = "OutdoorRH")]
        public double OutdoorRh;

        /// <summary>
        /// Gets the inside temperature.
        /// </summary>
        [JsonProperty(PropertyName = "RoomTemp")]
        public double RoomTemp { get; private set; }

        /// <summary>
        /// Gets the inside humidity.
        /// </summary>
        [JsonProperty(PropertyName = "RoomRH")]
        public double RoomRh { get; private set; }

        // Heater inputs.

        /// <summary>
        /// Gets the temperature before coil.
        /// </summary>
        [JsonProperty(PropertyName = "TemperatureBeforeCoil")]
        public double TemperatureBeforeCoil { get; private set; }

        /// <summary>
        /// Gets the humidity before coil.
        /// </summary>
        [JsonProperty(PropertyName = "HumidityBeforeCoil")]
        public double HumidityBeforeCoil { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the calculations should be made with the temperature before coil.
        /// </summary>
        [JsonProperty(PropertyName = "CalculateUsingTemperatureBeforeCoil")]
        public bool CalculateUsingTemperatureBeforeCoil { get; private set; }

        // Water cooler.

        /// <summary>
        /// Gets the coil temperature in.
        /// </summary>
        [JsonProperty(PropertyName = "CoilTempIn")]
        public double CoilTempIn { get; private set; }

        /// <summary>
        /// Gets the coil temperature out.
        /// </summary>
        [JsonProperty(PropertyName = "CoilTempOut")]
        public double CoilTempOut { get; private set; }
        
        // Extra temp/RH inputs
        
        /// <summary>
        /// Is cooling coil used in exhaust duct.
        /// </summary>
        [JsonProperty(PropertyName = "DuctAirCoolerIsUsed")]
        public int DuctAirCoolerIsUsed { get; private set; }

        /// <summary>
        /// Gets the inlet temperature for exhaust air cooler
        /// </summary>
        [JsonProperty(PropertyName = "DuctAirCoolerInletTemp")]
        public double DuctAirCoolerInletTemp { get; private set; }

        /// <summary>
        /// Gets the inlet humidity for exhaust air cooler
        /// </summary>
        [JsonProperty(PropertyName = "DuctAirCoolerInletRH")]
        public double DuctAirCoolerInletRH { get; private set; }

        /// <summary>
        /// Gets Fluid type in cooler coil.
        /// <para />
        /// 0 - Water, 1 - Glycol.
        /// </summary>
        [JsonProperty(PropertyName = "FluidType")]
        public int FluidType { get; private set; }
        
        /// <summary>
        /// Gets Fluid type in cooler exhaust coil.
        /// <para />
        /// 0 - Water, 1 - Glycol, 2 - Freon.
        /// </summary>
        [JsonProperty(PropertyName = "FluidTypeCoolerOrRefrigerant")]
        public int FluidTypeCoolerOrRefrigerant { get; private set; }

        /// <summary>
        /// Gets the glycol ratio.
        /// </summary>
        [JsonProperty(PropertyName = "GlycolRatio")]
        public double GlycolRatio { get; private set; }

        /// <summary>
        /// Gets the glycol ratio summer.
        /// </summary>
        [JsonProperty(PropertyName = "GlycolRatioSummerChangeOver")]
        public double GlycolRatioSummerChangeOver { get; private set; }

        /// <summary>
        /// Gets the supply temperature leaving cooler or AHU set point temperature with no lower limit.
        /// </summary>
        [JsonProperty(PropertyName = "AirOutParameterValue")]
        public double AirOutParameterValue { get; private set; }

        /// <summary>
        /// Gets the summer water in temperature change over (from selector).
        /// </summary>
        [JsonProperty(PropertyName = "SummerWaterInTemperatureChangeOver")]
        public double SummerWaterInTemperatureChangeOver { get; private set; }

        /// <summary>
        /// Gets the summer water out temperature change over.
        /// </summary>
        [JsonProperty(PropertyName = "SummerWaterOutTemperatureChangeOver")]
        public double SummerWaterOutTemperatureChangeOver { get; private set; }

        /// <summary>
        /// Gets the summer set point temperature change over.
        /// </summary>
        [JsonProperty(PropertyName = "SummerSetPointTemperatureChangeOver")]
        public double SummerSetPointTemperatureChangeOver { get; private set; }

        /// <summary>
        /// Gets the cooler air out parameter type.
        /// <para />
        /// 2 - Supply, 3 - Room.
        /// </summary>
        [JsonProperty(PropertyName = "AirOutParameterType")]
        public int AirOutParameterType { get; private set; }

        // Sound absorber.
        
        /// <summary>
        /// Gets a value indicating whether the sound absorber after inlet is selected.
        /// </summary>
        [JsonProperty(PropertyName = "SoundAbsorberSupplyInlet")]
        public bool SoundAbsorberSupplyInlet { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the sound absorber after outlet is selected.
        /// </summary>
        [JsonProperty(PropertyName = "SoundAbsorberSupplyOutlet")]
        public bool SoundAbsorberSupplyOutlet { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the sound absorber before inlet is selected.
        /// </summary>
        [JsonProperty(PropertyName = "SoundAbsorberExhaustInlet")]
        public bool SoundAbsorberExhaustInlet { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the sound absorber before outlet is selected.
        /// </summary>
        [JsonProperty(PropertyName = "SoundAbsorberExhaustOutlet")]
        public bool SoundAbsorberExhaustOutlet { get; private set; }

        // PPU valve type.
        
        /// <summary>
        /// Gets the PPU valve type.
        /// </summary>
        [JsonProperty(PropertyName = "PPUvalveType")]
        public int PPUvalveType { get; private set; }

        /// <summary>
        /// Gets a value indicating whether or not DHCW duct heater changeover is used.
        /// </summary>
        [JsonProperty(PropertyName = "DuctChangeoverDHCW")]
        public bool DuctChangeoverDHCW { get; private set; }
        
        // DX parameters
        /// <summary>
        /// Gets winter Condensing temperature.
        /// </summary>
        [JsonProperty(PropertyName = "WinterCondensingTemperature")]
        public double WinterCondensingTemperature { get; private set; }

        /// <summary>
        /// Gets winter cooler air lower limitation value.
        /// </summary>
        [JsonProperty(PropertyName = "CoolerAirOutParameterValueWinter")]
        public double CoolerAirOutParameterValueWinter { get; private set; }

        /// <summary>
        /// Gets winter cooler air lower limitation type.
        /// </summary>
        [JsonProperty(PropertyName = "CoolerAirOutParameterTypeWinter")]
        public int CoolerAirOutParameterTypeWinter { get; private set; }

        /// <summary>
        /// Gets winter circuiting supercooling.
        /// </summary>
        [JsonProperty(PropertyName = "Supercooling")]
        public double Supercooling { get; private set; }

        /// <summary>
        /// Gets winter circuiting superheating.
        /// </summary>
        [JsonProperty(PropertyName = "Superheating")]
        public double Superheating { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TempHumidData"/> class.
        /// </summary>
        public TempHumidData()
            : this(0, 0, 0, 0, 0, 0, false, 0, 0, 0, 0, 0, 0)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TempHumidData"/> class with the outdoor
        /// and room states only.
        /// </summary>
        public TempHumidData(double outsideTemp, double outsideRh, double insideTemp, double insideRh)
            : this(outsideTemp, outsideRh, insideTemp, insideRh, 0, 0, false, 0, 0, 0, 0, 0, 0)
        {
        }

        // ReSharper disable StyleCop.SA1305
        // Parameters are not in camelCase format.
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TempHumidData"/> class.
        /// </summary>
        /// <param name="outsideTemp">
        /// The outside temperature.
        /// </param>
        /// <param name="outsideRh">
        /// The outside RH.
        /// </param>
        /// <param name="insideTemp">
        /// The inside temperature.
        /// </param>
        /// <param name="insideRh">
        /// The inside RH.
        /// </param>
        /// <param name="temperatureBeforeCoil">
        /// The temperature before coil.
        /// </param>
        /// <param name="humidityBeforeCoil">
        /// The humidity before coil.
        /// </param>
        /// <param name="calculateUsingTemperatureBeforeCoil">
        /// Should the calculations be made using temperature before coil.
        /// </param>
        /// <param name="coilTempIn">
        /// The coil temperature in.
        /// </param>
        /// <param name="coilTempOut">
        /// The coil temperature out.
        /// </param>
        /// <param name="airOutParameterValue">
        /// The air out parameter value.
        /// </param>
        /// <param name="summerWaterInTemperatureChangeOver">
        /// The summer water in temperature change over.
        /// </param>
        /// <param name="summerWaterOutTemperatureChangeOver">
        /// The summer water out temperature change over.
        /// </param>
        /// <param name="summerSetPointTemperatureChangeOver">
        /// The summer set point temperature change over.
        /// </param>
        /// <param name="ductAirCoolerIsUsed">
        /// Is cooling coil used in exhaust duct.
        /// 0 - Cooler not used, 1 - Cooler used, 2 - Cooler used with defrost machanism.
        /// </param>
        /// <param name="ductAirCoolerInletTemp">
        /// The inlet temperature for exhaust air cooler.
        /// </param>
        /// <param name="ductAirCoolerInletRH">
        /// The inlet humidity for exhaust air cooler.
        /// </param>
        /// <param name="fluidType">
        /// The fluid type.
        /// </param>
        /// <param name="fluidTypeCoolerOrRefrigerant">
        /// The fluid type cooler or refrigerant.
        /// </param>
        /// <param name="glycolRatio">
        /// The glycol ratio.
        /// </param>
        /// <param name="glycolRatioSummerChangeOver">
        /// The glycol ratio summer change over.
        /// </param>
        /// <param name="airOutParameterType">
        /// The air out parameter type.
        /// </param>
        /// <param name="soundAbsorberSupplyInlet">Is there a sound absorber in the supply inlet.</param>
        /// <param name="soundAbsorberSupplyOutlet">Is there a sound absorber in the supply outlet.</param>
        /// <param name="soundAbsorberExhaustInlet">Is there a sound absorber in the exhaust inlet.</param>
        /// <param name="soundAbsorberExhaustOutlet">Is there a sound absorber in the exhaust outlet.</param>
        /// <param name="ppuValveType">PPU valve type.</param>
        /// <param name="ductChangeoverDHCW">Duct heater using DHCWduct technology.</param>
        /// <param name="winterCondensingTemperature">Winter condensing temperature.</param>
        /// <param name="coolerAirOutParameterValueWinter">Winter cooler air lower limitation value.</param>
        /// <param name="coolerAirOutParameterTypeWinter">Winter cooler air lower limitation type.</param>
        /// <param name="supercooling">Winter circuiting supercooling.</param>
        /// <param name="superheating">Winter circuiting superheating.</param>
        public TempHumidData(double outsideTemp, double outsideRh, double insideTemp, double insideRh, double temperatureBeforeCoil, double humidityBeforeCoil, bool calculateUsingTemperatureBeforeCoil, double coilTempIn,
                             double coilTempOut, double airOutParameterValue, double summerWaterInTemperatureChangeOver, double summerWaterOutTemperatureChangeOver, double summerSetPointTemperatureChangeOver,
                             int ductAirCoolerIsUsed = 0, double ductAirCoolerInletTemp = 0, double ductAirCoolerInletRH = 0, int fluidType = 0, int fluidTypeCoolerOrRefrigerant = 0, double glycolRatio = 0,
                             double glycolRatioSummerChangeOver = 0, int airOutParameterType = 0, bool soundAbsorberSupplyInlet = false, bool soundAbsorberSupplyOutlet = false, bool soundAbsorberExhaustInlet = false,
                             bool soundAbsorberExhaustOutlet = false, int ppuValveType = 2, bool ductChangeoverDHCW = false, double winterCondensingTemperature = 0, double coolerAirOutParameterValueWinter = 0,
                             int coolerAirOutParameterTypeWinter = 0, double supercooling = 0, double superheating = 0)
        {
            // OutdoorTemp and OutdoorRh are public fields, unlike every other member here, so any
            // holder of this instance can change them after construction. The other members can be
            // set only in this constructor or by Json.NET, which writes the private setters of
            // [JsonProperty] members.
            this.OutdoorTemp = outsideTemp;
            this.OutdoorRh = outsideRh;
            // The parameter names say inside/outside while the members and JSON names say
            // Room/Outdoor. insideTemp lands in RoomTemp and insideRh in RoomRh.
            this.RoomTemp = insideTemp;
            this.RoomRh = insideRh;
            this.TemperatureBeforeCoil = temperatureBeforeCoil;
            this.HumidityBeforeCoil = humidityBeforeCoil;
            // The flag only records the choice. TemperatureBeforeCoil and HumidityBeforeCoil are
            // stored whether it is true or false.
            this.CalculateUsingTemperatureBeforeCoil = calculateUsingTemperatureBeforeCoil;
            this.CoilTempIn = coilTempIn;
            this.CoilTempOut = coilTempOut;
            // Whether this value is a supply or a room temperature is set by AirOutParameterType,
            // assigned below. The winter limit is kept in its own pair,
            // CoolerAirOutParameterValueWinter and CoolerAirOutParameterTypeWinter.
            this.AirOutParameterValue = airOutParameterValue;
            this.SummerWaterInTemperatureChangeOver = summerWaterInTemperatureChangeOver;
            this.SummerWaterOutTemperatureChangeOver = summerWaterOutTemperatureChangeOver;
            this.SummerSetPointTemperatureChangeOver = summerSetPointTemperatureChangeOver;
            // This is three-state despite the "IsUsed" name: 0 not used, 1 used, 2 used with
            // defrost. Testing it as a boolean would merge 1 and 2.
            this.DuctAirCoolerIsUsed = ductAirCoolerIsUsed;
            // The exhaust cooler inlet conditions are stored even when DuctAirCoolerIsUsed is 0,
            // and they default to 0.
            this.DuctAirCoolerInletTemp = ductAirCoolerInletTemp;
            this.DuctAirCoolerInletRH = ductAirCoolerInletRH;
            // The two fluid codes have different ranges. FluidType is 0 water or 1 glycol, while
            // FluidTypeCoolerOrRefrigerant adds 2 for Freon. Both default to 0 (water), and no
            // range is checked here.
            this.FluidType = fluidType;
            this.FluidTypeCoolerOrRefrigerant = fluidTypeCoolerOrRefrigerant;
            // Two separate glycol ratios are kept, one general and one for the summer change-over.
            // Both default to 0 and neither is validated.
            this.GlycolRatio = glycolRatio;
            this.GlycolRatioSummerChangeOver = glycolRatioSummerChangeOver;
            // Only 2 (supply) and 3 (room) are listed for this code. The default 0 is neither of
            // them.
            this.AirOutParameterType = airOutParameterType;
            // These are four independent flags, one per supply/exhaust inlet/outlet position. Any
            // combination is stored, and all are false by default.
            this.SoundAbsorberSupplyInlet = soundAbsorberSupplyInlet;
            this.SoundAbsorberSupplyOutlet = soundAbsorberSupplyOutlet;
            this.SoundAbsorberExhaustInlet = soundAbsorberExhaustInlet;
            this.SoundAbsorberExhaustOutlet = soundAbsorberExhaustOutlet;
            // The parameter default is 2, not 0, so the parameterless constructor and any call
            // that omits ppuValveType yield 2. Json.NET creates this type through the
            // parameterless constructor, so JSON without a PPUvalveType entry also keeps 2.
            this.PPUvalveType = ppuValveType;
            this.DuctChangeoverDHCW = ductChangeoverDHCW;
            // All DX winter values default to 0. CoolerAirOutParameterTypeWinter is an int code
            // stored with no range check.
            this.WinterCondensingTemperature = winterCondensingTemperature;
            this.CoolerAirOutParameterValueWinter = coolerAirOutParameterValueWinter;
            this.CoolerAirOutParameterTypeWinter = coolerAirOutParameterTypeWinter;
            this.Supercooling = supercooling;
            this.Superheating = superheating;
        }
        // ReSharper restore StyleCop.SA1305
    }
}
