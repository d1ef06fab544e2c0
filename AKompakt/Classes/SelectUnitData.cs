namespace AKompakt.Classes
{
    using AKompakt.Structures;
    using Newtonsoft.Json;

    /// <summary>
    /// The selected unit: its codes, options and general data.
    /// </summary>
    public class SelectUnitData
    {
        /// <summary>
        /// Gets the ahu short code.
        /// </summary>
        [JsonProperty(PropertyName = "AhuShortCode")]
        public string AhuShortCode { get; private set; }

        /// <summary>
        /// Gets the ahu old code.
        /// </summary>
        [JsonProperty(PropertyName = "AhuOldCode")]
        public string AhuOldCode { get; private set; }

        /// <summary>
        /// Gets the ahu options data.
        /// </summary>
        [JsonProperty(PropertyName = "AhuOptionsData")]
        public AhuOptionsData AhuOptionsData { get; private set; }

        /// <summary>
        /// Gets the ahu general data.
        /// </summary>
        [JsonProperty(PropertyName = "AhuGeneralData")]
        public AhuGeneralData AhuGeneralData { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectUnitData"/> class.
        /// </summary>
        public SelectUnitData(string ahuShortCode, string ahuOldCode, AhuOptionsData ahuOptionsData, AhuGeneralData ahuGeneralData)
        {
            this.AhuShortCode = ahuShortCode;
            this.AhuOldCode = ahuOldCode;
            this.AhuOptionsData = ahuOptionsData;
            this.AhuGeneralData = ahuGeneralData;
        }
    }
}
