/*
 * Measuring systems, where SI is value 0 and so the default of an unset field.
 */
namespace DALBEBEX.Helper.Converter.Enums
{
    public enum PhysicalQuantitiesSystem
    {
        SI,
        IMPERIAL,
        CUSTOM
    }
}
