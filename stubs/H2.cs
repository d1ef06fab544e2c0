// Stand-in for another maker's cross-flow plate exchanger engine (H2.Class1), called by TorvaVio
// (009). Written from its callers only, which give the numbers no meaning; this is the layout it
// reads and the slots it fills. Sizes in mm, flows in m³/h, temperatures in °C, humidities in %.
//
// CrossH2(ref netti, a1, a2, ref Rezultatai):
//   a1 plate side, a2 package length (stacking depth);
//   netti[1] supply flow, [2] supply temperature, [3] supply humidity,
//   netti[4] exhaust flow, [5] exhaust temperature, [6] exhaust humidity,
//   netti[7] plate spacing, [8] plate thickness, [9] barometric pressure in Pa (0: 101325);
//   netti[10] to [14] are not read.
//   Rezultatai[0] supply leaving temperature, [1] supply leaving humidity,
//   [2] exhaust leaving temperature, [3] exhaust leaving humidity,
//   [4] supply temperature efficiency (%), [5] heat recovered (kW, with condensation),
//   [6] supply and [7] exhaust face velocity (m/s), [8] supply and [9] exhaust pressure drop (Pa),
//   [10] condensate (kg/h), [11] NTU, [12] heat transfer area (m²), [13] weight (kg),
//   [14] exhaust temperature efficiency (%); the other slots are left as they are.
//
// Get_Price(ref netti, ref Results, struktura):
//   struktura "AL" plain aluminium or "EP" epoxy-coated aluminium (any other is refused);
//   netti[1] plate side, [2] package length, [3] plate spacing, [4] plate thickness;
//   Results[0] price, [1] weight (kg), [2] heat transfer area (m²), [3] plate count.
//   The price is the aluminium by weight, a charge per plate and a fixed frame charge.
using System;
using Stubs;

namespace H2
{
    public class Class1
    {
        public void CrossH2(ref double[] netti, double a1, double a2, ref double[] Rezultatai)
        {
            double pressure = netti[9] > 0 ? netti[9] : 101325;
            var package = new PlatePackage(a1, a2, netti[7], netti[8], netti[1], netti[2], netti[3], netti[4], netti[5], netti[6], pressure);
            double[] values =
            {
                package.SupplyOutTemperature, package.SupplyOutHumidity, package.ExhaustOutTemperature, package.ExhaustOutHumidity,
                package.EfficiencyDry, package.HeatRecoveryWet, package.SupplyFaceVelocity, package.ExhaustFaceVelocity,
                package.SupplyPressureDrop, package.ExhaustPressureDrop, package.Condensate, package.Ntu, package.Area,
                package.Weight, package.ExhaustEfficiency
            };
            values.CopyTo(Rezultatai, 0);
        }

        public void Get_Price(ref double[] netti, ref double[] Results, string struktura)
        {
            double coating;
            switch (struktura)
            {
                case "AL": coating = 1; break;
                case "EP": coating = 1.25; break;
                default: throw new ArgumentException("Unknown structure: " + struktura);
            }
            var package = new PlatePackage(netti[1], netti[2], netti[3], netti[4]);
            Results[0] = Math.Round(package.Weight * 9 * coating + package.Plates * 0.8 + 40, 2);
            Results[1] = package.Weight;
            Results[2] = package.Area;
            Results[3] = package.Plates;
        }
    }
}
