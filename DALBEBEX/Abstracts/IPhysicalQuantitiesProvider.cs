/*
 * Declares the unit-conversion service. Unit names are exposed as string properties, and the
 * methods take units as from/to strings. The methods classify a from/to pair into a
 * PhysicalQuantityType, convert values, and read or change which measure each quantity type uses,
 * either by measuring system, by single measure or through a relation array.
 * OnPhysicalQuantitiesRelationsChanged is the event tied to those relations.
 */
using DALBEBEX.Helper.Converter;
using DALBEBEX.Helper.Converter.Enums;

namespace DALBEBEX.Abstracts
{
    public interface IPhysicalQuantitiesProvider
    {
        string CUBIC_METER_PER_HOUR { get; }
        string CUBIC_FOOT_PER_MINUTE { get; }
        string LITER_PER_SECOND { get; }
        string LITER_PER_HOUR { get; }
        string MILLIMETER { get; }
        string FOOT { get; }
        string INCH { get; }
        string CELSIUS { get; }
        string KELVIN { get; }
        string FAHRENHEIT { get; }
        string PASCAL { get; }
        string INCH_WATER_GAUGE { get; }
        string KILOGRAM { get; }
        string POUND { get; }
        string GRAM_PER_KILOGRAM { get; }
        string GRAIN_PER_POUNDS { get; }
        string KILOJOULES_PER_KILOGRAM { get; }
        string BRITISH_THERMAL_UNIT_PER_POUND { get; }
        string METER_PER_SECOND { get; }
        string FEET_PER_MINUTE { get; }
        string KILOWATT { get; }
        string BRITISH_THERMAL_UNIT_PER_HOUR { get; }
        string KILOGRAM_PER_HOUR { get; }
        string POUND_PER_HOUR { get; }
        string PERCENT { get; }
        string METER { get; }
        event PhysicalQuantitiesRelationsChangedEventHandler OnPhysicalQuantitiesRelationsChanged;

        /// <summary>
        /// Maps a from/to pair of unit names to one PhysicalQuantityType.
        /// </summary>
        PhysicalQuantityType GetPhysicalQuantityType(string from, string to);

        /// <summary>
        /// Unlike Convert, this returns a PhysicalQuantity instead of a dynamic number.
        /// </summary>
        PhysicalQuantity ConvertToPhysicalQuantity(string from, string to, object value);

        PhysicalQuantityTypeRelation[] Get(PhysicalQuantitiesSystem system);

        PhysicalQuantityTypeRelation[] Get();

        /// <summary>
        /// Two lookups of a type's measure string, one without and one with an explicit measuring
        /// system.
        /// </summary>
        string Get(PhysicalQuantityType type);

        string Get(PhysicalQuantityType type, PhysicalQuantitiesSystem system);

        /// <summary>
        /// value is object so that COM callers can pass any variant type; the result is dynamic,
        /// so a caller's cast converts the number instead of unboxing it.
        /// </summary>
        dynamic Convert(string from, string to, object value);

        /// <summary>
        /// Lists the measure strings a given quantity type can take.
        /// </summary>
        string[] GetPhysicalQuantityTypeMeasures(PhysicalQuantityType type);

        /// <summary>
        /// There are three Set overloads: one switches a whole measuring system, one binds a single
        /// measure to a type, and one takes a full relation array.
        /// </summary>
        void Set(PhysicalQuantitiesSystem system);

        void Set(string measure, PhysicalQuantityType type);

        void Set(PhysicalQuantityTypeRelation[] relations);
    }
}
