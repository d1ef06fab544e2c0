namespace AKompakt.Structures
{
    using Newtonsoft.Json;

    /// <summary>
    /// The unit operation data.
    /// </summary>
    public class UnitOperationData
    {
        /// <summary>
        /// Gets the winter flow press data.
        /// </summary>
        [JsonProperty(PropertyName = "WinterFlowPressData")]
        public FlowPressData WinterFlowPressData { get; private set; }

        /// <summary>
        /// Gets the winter temp humid data.
        /// </summary>
        [JsonProperty(PropertyName = "WinterTempHumidData")]
        public TempHumidData WinterTempHumidData { get; private set; }

        /// <summary>
        /// Gets the summer flow press data.
        /// </summary>
        [JsonProperty(PropertyName = "SummerFlowPressData")]
        public FlowPressData SummerFlowPressData { get; private set; }

        /// <summary>
        /// Gets the summer temp humid data.
        /// </summary>
        [JsonProperty(PropertyName = "SummerTempHumidData")]
        public TempHumidData SummerTempHumidData { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitOperationData"/> class.
        /// </summary>
        /// <param name="winterFlowPressData">
        /// The winter flow press data.
        /// </param>
        /// <param name="winterTempHumidData">
        /// The winter temp humid data.
        /// </param>
        /// <param name="summerFlowPressData">
        /// The summer flow press data.
        /// </param>
        /// <param name="summerTempHumidData">
        /// The summer temp humid data.
        /// </param>
        public UnitOperationData(FlowPressData winterFlowPressData, TempHumidData winterTempHumidData, FlowPressData summerFlowPressData, TempHumidData summerTempHumidData)
        {
            // References are stored, not copied. The public OutdoorTemp and OutdoorRh fields of
            // TempHumidData can still be changed through any other holder, and passing one
            // instance for both seasons makes them share values. No argument is null-checked, and
            // EuroData reads WinterFlowPressData.IsUsed to pick the compressor type.
            this.WinterFlowPressData = winterFlowPressData;
            this.WinterTempHumidData = winterTempHumidData;
            this.SummerFlowPressData = summerFlowPressData;
            this.SummerTempHumidData = summerTempHumidData;
        }
    }
}
