/*
 * Bypass modes with explicit values; value 2 has no name, so casting 2 yields an unnamed
 * BypassType.
 */
namespace DALBEBEX.Enums
{
    public enum BypassType
    {
        WITHOUT = 0,
        AUTO = 1,
        MANUAL = 3
    }
}
