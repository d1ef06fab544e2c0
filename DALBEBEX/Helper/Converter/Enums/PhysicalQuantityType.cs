/*
 * Kinds of physical quantity; UNDEFINED is 0, so an unset PhysicalQuantityType field reads as
 * UNDEFINED.
 */
namespace DALBEBEX.Helper.Converter.Enums
{
    public enum PhysicalQuantityType
    {
        UNDEFINED,
        AIRFLOW,
        LENGTH,
        TEMPERATURE,
        PRESSURE,
        WEIGHT,
        HUMIDITY,
        ENTHALPY,
        SPEED,
        POWER,
        CONDENSATION,
        PERCENT,
        ALTITUDE
    }
}
