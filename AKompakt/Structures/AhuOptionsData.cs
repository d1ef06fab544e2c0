namespace AKompakt.Structures
{
    using AKompakt.Enums;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// The ahu options data.
    /// </summary>
    public class AhuOptionsData
    {
        /// <summary>
        /// Gets the ahu class.
        /// </summary>
        [JsonProperty(PropertyName = "AhuClass")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AhuClass AhuClass { get; private set; }

        /// <summary>
        /// Gets the ahu type.
        /// </summary>
        [JsonProperty(PropertyName = "AhuType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AhuType AhuType { get; private set; }

        /// <summary>
        /// Gets the ahu version.
        /// </summary>
        [JsonProperty(PropertyName = "AhuVersion")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AhuVersion AhuVersion { get; private set; }

        /// <summary>
        /// Gets the ahu heater.
        /// </summary>
        [JsonProperty(PropertyName = "AhuHeater")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AhuHeater AhuHeater { get; private set; }

        /// <summary>
        /// Gets the ahu insp side.
        /// </summary>
        [JsonProperty(PropertyName = "AhuInspSide")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AhuInspSide AhuInspSide { get; private set; }

        /// <summary>
        /// Gets the ahu motor.
        /// </summary>
        [JsonProperty(PropertyName = "AhuMotor")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AhuMotor AhuMotor { get; private set; }

        /// <summary>
        /// Gets the ahu controller.
        /// </summary>
        [JsonProperty(PropertyName = "AhuController")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AhuController AhuController { get; private set; }

        /// <summary>
        /// Gets the rotor wave.
        /// </summary>
        [JsonProperty(PropertyName = "RotorWave")]
        [JsonConverter(typeof(StringEnumConverter))]
        public RotorWave RotorWave { get; private set; }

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
        /// Initializes a new instance of the <see cref="AhuOptionsData"/> class.
        /// </summary>
        /// <param name="ahuClass">
        /// The ahu class.
        /// </param>
        /// <param name="ahuType">
        /// The ahu type.
        /// </param>
        /// <param name="ahuVersion">
        /// The ahu version.
        /// </param>
        /// <param name="ahuHeater">
        /// The ahu heater.
        /// </param>
        /// <param name="ahuInspSide">
        /// The ahu inspection side.
        /// </param>
        /// <param name="ahuMotor">
        /// The ahu motor.
        /// </param>
        /// <param name="ahuController">
        /// The ahu controller.
        /// </param>
        /// <param name="rotorWave">
        /// The rotor wave.
        /// </param>
        /// <param name="filterClassSupply">
        /// The supply filter class.
        /// </param>
        /// <param name="filterClassExhaust">
        /// The exhaust filter class.
        /// </param>
        public AhuOptionsData(AhuClass ahuClass, AhuType ahuType, AhuVersion ahuVersion, AhuHeater ahuHeater, AhuInspSide ahuInspSide, AhuMotor ahuMotor, AhuController ahuController, RotorWave rotorWave, FilterClass filterClassSupply, FilterClass filterClassExhaust)
        {
            // With no parameterless constructor, Json.NET builds this type through this
            // constructor, matching JSON names to parameter names regardless of case. Every member
            // uses StringEnumConverter, so the JSON holds enum names. Renaming an enum member
            // changes the output and stops earlier JSON from reading back. Values are stored as
            // given, with no validation.
            this.AhuClass = ahuClass;
            this.AhuType = ahuType;
            this.AhuVersion = ahuVersion;
            this.AhuHeater = ahuHeater;
            this.AhuInspSide = ahuInspSide;
            this.AhuMotor = ahuMotor;
            this.AhuController = ahuController;
            this.RotorWave = rotorWave;
            // The supply and exhaust filter classes are kept separately. AhuGeneralData holds its
            // own supply/exhaust pair, and nothing here keeps the two objects in agreement.
            this.FilterClassSupply = filterClassSupply;
            this.FilterClassExhaust = filterClassExhaust;
        }
    }
}
