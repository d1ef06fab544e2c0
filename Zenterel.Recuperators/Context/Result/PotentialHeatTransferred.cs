/*
 * The heat the streams could exchange given their inlet differences: Mcp times (Troom - Tout) plus
 * Hc times (Mdamp1 - Mdamp3). Either part is negative when outdoor is warmer or moister, and a
 * null context throws NullReferenceException.
 */
using System.ComponentModel;

namespace Zenterel.Recuperators.Context.Result
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PotentialHeatTransferred
    {
        public double SensibleDelta { get; private set; }

        public double LatentDelta { get; private set; }

        public double Total => SensibleDelta + LatentDelta;

        public PotentialHeatTransferred(RecuperatorContext context)
        {
            SensibleDelta = context.Mcp * (context.Troom - context.Tout);
            LatentDelta = Constants.Constants.Hc * (context.Mdamp1 - context.Mdamp3);
        }
    }
}
