/*
 * Delegate mapping one value to another, both typed object, so any boxed number fits.
 */
namespace DALBEBEX.Helper.Converter
{
    public delegate object ConvertPhysicalQuantity(object value);
}
