namespace AKompakt.Structures
{
    using AKompakt.Enums;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// The ahu general data.
    /// </summary>
    public class AhuGeneralData
    {
        /// <summary>
        /// Gets the color.
        /// </summary>
        [JsonProperty(PropertyName = "Color")]
        public string Color { get; private set; }

        /// <summary>
        /// Gets the mass.
        /// </summary>
        [JsonProperty(PropertyName = "Mass")]
        public double Mass { get; private set; }

        /// <summary>
        /// Gets the supply voltage.
        /// </summary>
        [JsonProperty(PropertyName = "SupplyVoltage")]
        public string SupplyVoltage { get; private set; }

        /// <summary>
        /// Gets or sets the max current.
        /// </summary>
        [JsonProperty(PropertyName = "MaxCurrent")]
        public double MaxCurrent { get; set; }

        /// <summary>
        /// Gets the dimensions.
        /// </summary>
        [JsonProperty(PropertyName = "Dimensions")]
        public string Dimensions { get; private set; }

        /// <summary>
        /// Gets the duct connection.
        /// </summary>
        [JsonProperty(PropertyName = "DuctConnection")]
        public string DuctConnection { get; private set; }

        /// <summary>
        /// Gets the panel thickness.
        /// </summary>
        [JsonProperty(PropertyName = "PanelThickness")]
        public int PanelThickness { get; private set; }

        /// <summary>
        /// Gets the filter class supply.
        /// </summary>
        [JsonProperty(PropertyName = "FilterClassSupply")]
        [JsonConverter(typeof(StringEnumConverter))]
        public FilterClass FilterClassSupply { get; private set; }

        /// <summary>
        /// Gets the filter class exhaust.
        /// </summary>
        [JsonProperty(PropertyName = "FilterClassExhaust")]
        [JsonConverter(typeof(StringEnumConverter))]
        public FilterClass FilterClassExhaust { get; private set; }

        /// <summary>
        /// Gets the filter type.
        /// </summary>
        [JsonProperty(PropertyName = "FilterType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public FilterType FilterType { get; private set; }

        /// <summary>
        /// Gets the filter dimensions.
        /// </summary>
        [JsonProperty(PropertyName = "FilterDimensions")]
        public string FilterDimensions { get; private set; }

        /// <summary>
        /// Gets the filter area.
        /// </summary>
        [JsonProperty(PropertyName = "FilterArea")]
        public double FilterArea { get; private set; }

        /// <summary>
        /// Gets the sketch.
        /// </summary>
        [JsonProperty(PropertyName = "Sketch")]
        public string Sketch { get; private set; }

        /// <summary>
        /// Gets the max flow { m3/h }
        /// </summary>
        [JsonProperty(PropertyName = "MaxFlow_islipduko")]
        public int MaxFlow_islipduko { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AhuGeneralData"/> class.
        /// </summary>
        /// <param name="color">
        /// The color.
        /// </param>
        /// <param name="mass">
        /// The mass.
        /// </param>
        /// <param name="supplyVoltage">
        /// The supply voltage.
        /// </param>
        /// <param name="maxCurrent">
        /// The max current.
        /// </param>
        /// <param name="dimensions">
        /// The dimensions.
        /// </param>
        /// <param name="ductConnection">
        /// The duct connection.
        /// </param>
        /// <param name="panelThickness">
        /// The panel thickness.
        /// </param>
        /// <param name="filterClassSupply">
        /// The filter class supply.
        /// </param>
        /// <param name="filterClassExhaust">
        /// The filter class exhaust.
        /// </param>
        /// <param name="filterType">
        /// Filter type.
        /// </param>
        /// <param name="filterDimensions">
        /// Filter dimensions.
        /// </param>
        /// <param name="filterArea">
        /// The filter area.
        /// </param>
        /// <param name="sketch">
        /// The sketch.
        /// </param>
        /// <param name="_maxFlow_islipduko">
        /// The max flow.
        /// </param>
        public AhuGeneralData(string color, double mass, string supplyVoltage, double maxCurrent, string dimensions, string ductConnection, int panelThickness, FilterClass filterClassSupply, FilterClass filterClassExhaust, FilterType filterType, string filterDimensions, double filterArea, string sketch, int _maxFlow_islipduko)
        {
            // The string members (color, voltage, dimensions, duct connection, filter dimensions,
            // sketch) are stored as given, with no null or format check. With no parameterless
            // constructor, Json.NET deserializes this type through this constructor.
            this.Color = color;
            this.Mass = mass;
            this.SupplyVoltage = supplyVoltage;
            // MaxCurrent is the only member with a public setter, so it can change after
            // construction. Every other value is fixed here.
            this.MaxCurrent = maxCurrent;
            this.Dimensions = dimensions;
            this.DuctConnection = ductConnection;
            this.PanelThickness = panelThickness;
            // These filter classes are independent of AhuOptionsData.FilterClassSupply and
            // FilterClassExhaust, so the two objects can disagree.
            this.FilterClassSupply = filterClassSupply;
            this.FilterClassExhaust = filterClassExhaust;
            this.FilterType = filterType;
            this.FilterDimensions = filterDimensions;
            this.FilterArea = filterArea;
            this.Sketch = sketch;
            // The JSON key is fixed by [JsonProperty], so renaming the property leaves the
            // serialized output unchanged, while changing the key string does change it. The value
            // is in m3/h, held as an int.
            this.MaxFlow_islipduko = _maxFlow_islipduko;
        }
    }
}
