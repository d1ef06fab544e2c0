/*
 * Two seasons, with WINTER as 0, the default, and SUMMER as 1.
 */
namespace DALBEBEX.Enums
{
    public enum Season
    {
        WINTER,
        SUMMER
    }
}
