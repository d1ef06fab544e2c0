namespace CounterflowCombiCalc.Enums
{
    /// <summary>
    /// Interface Messages
    /// </summary>
    public enum MessageCode : int
    {
        /// <summary>
        /// Flask input out of range.
        /// Reasons: The flask value must be between 0 and 9999;
        /// Please insert a valid value between 0 and 9999 in Flask Absolute Dimensions.
        /// </summary>
        PI_CCL_ERROR_CODE_1 = 0,
        /// <summary>
        /// Cutsom dimensions input out of range.
        /// Reasons: The values in Custom Coil Width and Custom Height Coil must be between 0 and 9999;
        /// Please insert a valid value between 0 and 9999 in Custom Coil Width or Custom Height Coil in Absolute Dimensions.
        /// </summary>
        PI_CCL_ERROR_CODE_2 = 1,
        /// <summary>
        /// Surface option required in File Option section of price list.
        /// Reasons: Surface option is required.
        /// Please select a valid surface option .
        /// </summary>
        PI_CCL_ERROR_CODE_3 = 2,
        /// <summary>
        /// Ancillaries option required in File Option section of price list.
        /// Reasons: Ancillaries option is required.
        /// Please select a valid Ancillaries option.
        /// </summary>
        PI_CCL_ERROR_CODE_4 = 3,
        /// <summary>
        /// Assembled Coils option required in File Option section of price list.
        /// Reasons: Assembled Coils option is required.
        /// Please select a valid Assembled Coils option.
        /// </summary>
        PI_CCL_ERROR_CODE_5 = 4,
        /// <summary>
        /// Control option required in File Option section of price list.
        /// Reasons: Control option is required.
        /// Please select a valid Control option .
        /// </summary>
        PI_CCL_ERROR_CODE_6 = 5,
        /// <summary>
        /// Export option required in File Option section of price list.
        /// Reasons: Export option is required.
        /// Please select a valid Export option.
        /// </summary>
        PI_CCL_ERROR_CODE_7 = 6,
        /// <summary>
        /// Custom coil input required in Absolute Dimensions.
        /// Reasons: The values in Custom Coil Width and Custom Height Coil must be filled;
        /// Please insert a valid values in Custom Coil Width or Custom Height Coil in Absolute Dimensions.
        /// </summary>
        PI_CCL_ERROR_CODE_8 = 7,
        /// <summary>
        /// Custom coil input required in Absolute Dimensions.
        /// Reasons: One of the value in Custom Coil Width or Custom Height Coil must be filled;
        /// Please insert a valid values in Custom Coil Width or Custom Height Coil in Absolute Dimensions.
        /// </summary>
        PI_CCL_ERROR_CODE_9 = 8,
        /// <summary>
        /// Flask input out of range.
        /// Reasons: The flask value must be between 0 and 9999, To continue without flask press OK.
        /// </summary>
        PI_CCL_ERROR_CODE_10 = 9,
        /// <summary>
        /// Specifier A, B and C must be filled.
        /// </summary>
        PI_CCL_MESSAGE_CODE_1 = 10,
        /// <summary>
        /// Project revisions did not match
        /// </summary>
        PI_CCL_MESSAGE_CODE_2 = 11,
        /// <summary>
        /// Specifier A, B and C unavailable to fill.
        /// </summary>
        PI_CCL_MESSAGE_CODE_3 = 12,
        /// <summary>
        /// File not validate with revision in system.
        /// </summary>
        PI_CCL_MESSAGE_CODE_4 = 13,
        /// <summary>
        /// Flask option information: This option is available to select in Price List.
        /// </summary>
        PI_CCL_MESSAGE_CODE_5 = 14,
        /// <summary>
        /// Custom Coil option information: This option is available to select in Price List.
        /// </summary>
        PI_CCL_MESSAGE_CODE_6 = 15,
        /// <summary>
        /// Custom Coil option information: This option is available to select after you choose a Custom Coil option.
        /// </summary>
        PI_CCL_MESSAGE_CODE_7 = 16,
        /// <summary>
        /// Price List successfully saved.
        /// </summary>
        PI_CCL_MESSAGE_CODE_8 = 17,
        /// <summary>
        /// Options which has no valid prices, will be replaced with 0 (zero) €.
        /// </summary>
        PI_CCL_ALARM_CODE_1 = 18
    }

    /// <summary>
    /// Available measurement systems
    /// </summary>
    public enum MeasurementSystem
    {
        /// <summary>
        /// International System <see cref="http://pt.wikipedia.org/wiki/Sistema_Internacional_de_Unidades"/>.
        /// </summary>
        SI = 0,

        /// <summary>
        /// The imperial system.
        /// </summary>
        IMPERIAL = 1
    }

    /// <summary>
    /// Available measurement Types.
    /// </summary>
    public enum MeasurementType
    {
        /// <summary>
        /// Specifies a volumetric measurement quantity. Allows conversions between 
        /// cubic meter, liter, gallon (US) and ft3.
        /// </summary>
        VOLUME = 0,

        /// <summary>
        /// Specifies a temperature measurement quantity. Allows conversions between 
        /// Celsius and Farenheit.
        /// </summary>
        TEMPERATURE = 1,

        /// <summary>
        /// Specifies a humidity measurement quantity. Allows conversions between 
        /// kg/kgd.a.
        /// </summary>
        HUMIDITY = 2,

        /// <summary>
        /// Specifies an energetic measurement quantity. Allows conversions between
        /// J/kg, kW/(m3/h), Btu/lb.
        /// </summary>
        ENERGY = 3,

        /// <summary>
        /// Specifies a mass efficiency measurement quantity. Allows conversions between 
        /// kg/s/met. eq, lb/s, lb/min, lb/h.
        /// </summary>
        MASS_EFF = 4,

        /// <summary>
        /// Specifies a power measurement quantity. Allows conversions between watts and Btu/h.
        /// </summary>
        POWER = 5,

        /// <summary>
        /// Specifies a speed measurement quantity. Allows conversions between 
        /// m/s, ft/s, ft/min, ft/h.
        /// </summary>
        SPEED = 6,

        /// <summary>
        /// Specifies a pressure measurement quantity. Allows conversions between Pa, 
        /// kPa and psi.
        /// </summary>
        PRESSURE = 7,

        /// <summary>
        /// Specifies a weight measurement quantity. Allows conversions between kg and lb.
        /// </summary>
        WEIGHT = 8,

        /// <summary>
        /// Specifies a lenght measurement quantity. Allows conversions between mm and inch.
        /// </summary>
        LENGHT = 9
    }

    /// <summary>
    /// Available Seasons.
    /// </summary>
    public enum Season
    {
        /// <summary>
        /// The winter.
        /// </summary>
        WINTER = 0,

        /// <summary>
        /// The summer.
        /// </summary>
        SUMMER = 2
    }
}
