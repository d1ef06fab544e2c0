namespace AKompakt.Structures
{
    using AKompakt.Enums;
    using Newtonsoft.Json;

    /// <summary>
    /// The euro data.
    /// </summary>
    public class EuroData
    {
        /// <summary>
        /// The ahu.
        /// </summary>
        private readonly Classes.ObrobexAhu _Ahu;

        /// <summary>
        /// Gets the trademark.
        /// </summary>
        [JsonProperty(PropertyName = "Trademark")]
        public string Trademark { get; private set; }

        /// <summary>
        /// Gets the ahu short code.
        /// </summary>
        [JsonProperty(PropertyName = "AhuShortCode")]
        public string AhuShortCode { get; private set; }

        /// <summary>
        /// Gets or sets the ahu code.
        /// </summary>
        [JsonProperty(PropertyName = "AhuCode")]
        public string AhuCode { get; set; }

        /// <summary>
        /// Gets the typology.
        /// </summary>
        [JsonProperty(PropertyName = "Typology")]
        public Typology Typology { get; private set; }

        /// <summary>
        /// Gets the drive type.
        /// </summary>
        [JsonProperty(PropertyName = "DriveType")]
        public DriveType DriveType { get; private set; }

        /// <summary>
        /// Gets the max internal leakage.
        /// </summary>
        [JsonProperty(PropertyName = "MaxInternalLeakage")]
        public double MaxInternalLeakage { get; private set; }

        /// <summary>
        /// Gets the max external leakage.
        /// </summary>
        [JsonProperty(PropertyName = "MaxExternalLeakage")]
        public double MaxExternalLeakage { get; private set; }

        /// <summary>
        /// Gets the filter warning.
        /// </summary>
        [JsonProperty(PropertyName = "FilterWarning")]
        public string FilterWarning { get; private set; }

        /// <summary>
        /// Gets the internet address.
        /// </summary>
        [JsonProperty(PropertyName = "InternetAddress")]
        public string InternetAddress { get; private set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        [JsonProperty(PropertyName = "ErrorCode")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EuroData"/> class.
        /// </summary>
        public EuroData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EuroData"/> class.
        /// </summary>
        /// <param name="ahu">
        /// The ahu.
        /// </param>
        public EuroData(Classes.ObrobexAhu ahu)
        {
            // ahu must be non-null, with SelectUnitData, its AhuOptionsData and
            // CalculationUnitData.UnitOperationData set. All of them are dereferenced in this
            // constructor, and any null throws.
            this._Ahu = ahu;
            this.Trademark = "Obrobex";
            this.AhuShortCode = this._Ahu.SelectUnitData.AhuShortCode;
            // Only AhuType.Otk maps to Supply; every other type becomes ExtractSupply.
            this.Typology = this._Ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Otk ? Typology.Supply : Typology.ExtractSupply;
            // Only AhuMotor.Ec is reported as brushless; every other motor is reported as
            // induction.
            this.DriveType = this._Ahu.SelectUnitData.AhuOptionsData.AhuMotor == AhuMotor.Ec ? DriveType.Brushless : DriveType.Induction;
            // The leakage figures are fixed constants, the same for every unit, not derived from
            // the selection.
            this.MaxInternalLeakage = 0.5;
            this.MaxExternalLeakage = 1.0;
            this.FilterWarning = "When filter gets dirty, the unit control panel notifies the user about the need to change it. Dirty filters cause increased energy consumption, which decreases performance and energy efficiency of the unit, so it is very important to change the filters regularly.";
            this.InternetAddress = "www.obrobex.example";
            // Apart from AhuShortCode and the winter IsUsed flag, every argument is a static
            // member of ObrobexAhu rather than a value read from ahu. The code therefore reflects
            // whatever those statics hold when this constructor runs. The arguments are
            // positional, so their order must match SetNewCode. The compressor type is the winter
            // value when winter flow data is used, otherwise the summer value.
            this.AhuCode = Classes.SearchAhu.SetNewCode(
                this.AhuShortCode,
                Classes.ObrobexAhu._heatExchCalcString,
                Classes.ObrobexAhu._inputPower,
                Classes.ObrobexAhu._waterheaterCalcString,
                Classes.ObrobexAhu._rotorWave,
                this._Ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.IsUsed ? Classes.ObrobexAhu._compressorTypeRHPfromDllWinter : Classes.ObrobexAhu._compressorTypeRHPfromDllSummer,
                Classes.ObrobexAhu.ahuType,
                Classes.ObrobexAhu.ahuClass,
                Classes.ObrobexAhu._filterClassSupply,
                Classes.ObrobexAhu._filterClassExhaust,
                Classes.ObrobexAhu.ahuVersion,
                Classes.ObrobexAhu.ahuHeater,
                Classes.ObrobexAhu.ahuInspSide,
                Classes.ObrobexAhu.ahuController,
                Classes.ObrobexAhu._elHeatPower,
                Classes.ObrobexAhu._waterheaterId,
                Classes.ObrobexAhu._elPreHeatPower,
                Classes.ObrobexAhu._DHCWid,
                Classes.ObrobexAhu._DCFid,
                Classes.ObrobexAhu._dhCode,
                Classes.ObrobexAhu._isChangeOver);
        }
    }
}
