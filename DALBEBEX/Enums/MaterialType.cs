/*
 * Material choices; PLAIN_ALUMINIUM is 0 and so the default value.
 */
namespace DALBEBEX.Enums
{
    public enum MaterialType
    {
        PLAIN_ALUMINIUM,
        GOLD_EPOXY
    }
}
