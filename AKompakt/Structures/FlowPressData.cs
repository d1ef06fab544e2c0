namespace AKompakt.Structures
{
    using Newtonsoft.Json;

    /// <summary>
    /// The flow press data: flows in m3/h, external pressures in Pa.
    /// </summary>
    public class FlowPressData
    {
        /// <summary>
        /// Gets the supply flow.
        /// </summary>
        [JsonProperty(PropertyName = "SupplyFlow")]
        public int SupplyFlow { get; private set; }

        /// <summary>
        /// Gets the supply press.
        /// </summary>
        [JsonProperty(PropertyName = "SupplyPress")]
        public double SupplyPress { get; private set; }

        /// <summary>
        /// Gets the exhaust flow.
        /// </summary>
        [JsonProperty(PropertyName = "ExhaustFlow")]
        public int ExhaustFlow { get; private set; }

        /// <summary>
        /// Gets the exhaust press.
        /// </summary>
        [JsonProperty(PropertyName = "ExhaustPress")]
        public double ExhaustPress { get; private set; }

        /// <summary>
        /// Gets whether the season is used: it has an air flow.
        /// </summary>
        [JsonIgnore]
        public bool IsUsed
        {
            get { return this.SupplyFlow > 0 || this.ExhaustFlow > 0; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowPressData"/> class.
        /// </summary>
        public FlowPressData(int supplyFlow, double supplyPress, int exhaustFlow, double exhaustPress)
        {
            this.SupplyFlow = supplyFlow;
            this.SupplyPress = supplyPress;
            this.ExhaustFlow = exhaustFlow;
            this.ExhaustPress = exhaustPress;
        }
    }
}
