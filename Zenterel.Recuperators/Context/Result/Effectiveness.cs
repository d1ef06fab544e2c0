/*
 * Turns the dry effectiveness and the heat figures into percentages. eDroog is a fraction scaled
 * by 100, and each heat actually transferred is divided by its matching potential from
 * PotentialHeatTransferred. ExpandableObjectConverter lets a property grid show the object as
 * expandable. The setters are internal, so outside the assembly the values stay fixed once built.
 */
using System.ComponentModel;

namespace Zenterel.Recuperators.Context.Result
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Effectiveness
    {
        public double Dry { get; internal set; }

        public double SensibleFreshAir { get; internal set; }

        public double LatentFreshAir { get; internal set; }

        public double SensibleWasteAir { get; internal set; }

        public double LatentWasteAir { get; internal set; }

        public double Enthalphy { get; internal set; }

        public Effectiveness(double eDroog, HeatTransferred heatTransferred, PotentialHeatTransferred potentialHeatTransferred)
        {
            Dry = 100 * eDroog;
            // Share of the possible sensible heat gained by the fresh air; for example,
            // IncreaseSensible 800 over SensibleDelta 1000 gives 80.
            SensibleFreshAir = 100 * heatTransferred.IncreaseSensible / potentialHeatTransferred.SensibleDelta;
            // LatentDelta is zero when both sides hold equal moisture; with nothing to transfer,
            // the latent effectiveness is 0.
            LatentFreshAir = potentialHeatTransferred.LatentDelta == 0 ? 0 : 100 * heatTransferred.IncreaseLatent / potentialHeatTransferred.LatentDelta;

            SensibleWasteAir = 100 * heatTransferred.DecreaseSensisble / potentialHeatTransferred.SensibleDelta;
            LatentWasteAir = potentialHeatTransferred.LatentDelta == 0 ? 0 : 100 * heatTransferred.DecreaseLatent / potentialHeatTransferred.LatentDelta;
            // Overall figure: total heat moved over the total potential, sensible and latent
            // together.
            Enthalphy = 100 * heatTransferred.Transferred / potentialHeatTransferred.Total;
        }
    }
}
