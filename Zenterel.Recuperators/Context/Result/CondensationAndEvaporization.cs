/*
 * Computes the moisture the hot stream gives up (condensation) and the cold stream takes up
 * (evaporization), using ChangeFlows to pick which inlet and outlet pair is hot. The KgPerHour
 * values are these differences times 3600, and Water is their net.
 */
using System;
using System.ComponentModel;

namespace Zenterel.Recuperators.Context.Result
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CondensationAndEvaporization
    {
        public double CondensationKgPerHour { get; internal set; }

        public double Condensation { get; internal set; }

        public double EvaporizationKgPerHour { get; internal set; }

        public double Evaporization { get; internal set; }

        public double WaterKgPerHour { get; internal set; }

        public double Water { get; internal set; }

        public CondensationAndEvaporization(RecuperatorContext context, WasteOverview waste, FreshOverview fresh)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (waste == null)
            {
                throw new ArgumentNullException(nameof(waste));
            }

            if (fresh == null)
            {
                throw new ArgumentNullException(nameof(fresh));
            }

            // Condensation
            CondensationKgPerHour = context.ChangeFlows
                            ? 3600 * (context.Mdamp3 - fresh.MassflowMoisture)
                            : 3600 * (context.Mdamp1 - waste.MassflowMoisture);

            // Dividing out the 3600 leaves Hc times the moisture difference; for example, a 0.0001
            // difference gives 0.36 kg/h and about 245.4.
            Condensation = Constants.Constants.Hc * CondensationKgPerHour / 3600;

            // Evaporization
            EvaporizationKgPerHour = context.ChangeFlows
                            ? 3600 * (waste.MassflowMoisture - context.Mdamp1)
                            : 3600 * (fresh.MassflowMoisture - context.Mdamp3);

            Evaporization = Constants.Constants.Hc * EvaporizationKgPerHour / 3600;

            // Total
            WaterKgPerHour = CondensationKgPerHour - EvaporizationKgPerHour;
            // Negative when the cold side takes up more moisture than the hot side gives up.
            Water = Constants.Constants.Hc * WaterKgPerHour / 3600;
        }
    }
}
