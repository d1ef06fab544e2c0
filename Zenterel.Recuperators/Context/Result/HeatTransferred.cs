/*
 * Splits transferred heat into the outside-to-fresh gain and the indoor-to-waste loss. Each is
 * sensible (Mcp times a temperature change) plus latent (Hc times a moisture change).
 */
using System;
using System.ComponentModel;

namespace Zenterel.Recuperators.Context.Result
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class HeatTransferred
    {
        /// <summary>
        /// Sums only the increase side; the decrease values are reported but not added here.
        /// </summary>
        public double Transferred => IncreaseSensible + IncreaseLatent;

        public double IncreaseSensible { get; internal set; }

        public double IncreaseLatent { get; internal set; }

        public double DecreaseSensisble { get; internal set; }

        public double DecreaseLatent { get; internal set; }

        public HeatTransferred(RecuperatorContext context, IndoorOverview indoor, WasteOverview waste, OutsideOverview outside, FreshOverview fresh)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (indoor == null)
            {
                throw new ArgumentNullException(nameof(indoor));
            }

            if (waste == null)
            {
                throw new ArgumentNullException(nameof(waste));
            }

            if (outside == null)
            {
                throw new ArgumentNullException(nameof(outside));
            }

            if (fresh == null)
            {
                throw new ArgumentNullException(nameof(fresh));
            }

            IncreaseSensible = context.Mcp * (fresh.Temperature - outside.Temperature);

            // Inlet moisture comes from context.Mdamp3 here and context.Mdamp1 below, not from the
            // outside or indoor objects.
            IncreaseLatent = Constants.Constants.Hc * (fresh.MassflowMoisture - context.Mdamp3);

            DecreaseSensisble = context.Mcp * (indoor.Temperature - waste.Temperature);

            DecreaseLatent = Constants.Constants.Hc * (context.Mdamp1 - waste.MassflowMoisture);
        }
    }
}
