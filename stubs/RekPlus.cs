// Stand-in for another maker's REK+ plate exchanger engine (RekPlus), called by MiviRia (012).
// Written from its caller only. The package types: 4, 6, 7 and 8 are plates of 530, 810, 670
// and 950 mm side; packageWidth is the stacking depth in mm and plateDistance the plate spacing
// in cm (0.3 is 3 mm); plates are 0.15 mm thick. Flows in m³/h, temperatures in °C, humidities
// in %. status: 1 a clean result; 2 a result with warnings (id 1: condensation on the exhaust
// side, id 2: a face velocity over 3.5 m/s); 3 input it cannot calculate (a flow, width or
// spacing not above zero); 4 an unknown type.
using System.Collections.Generic;
using Stubs;

namespace RekPlus
{
    public class Message
    {
        public int id;
    }

    public class Recuperator
    {
        public int type;
        public double packageWidth, plateDistance;
        public double stdAirVolume_supplyIn, temperature_supplyIn, relHumidity_supplyIn;
        public double stdAirVolume_exhaustIn, temperature_exhaustIn, relHumidity_exhaustIn;

        public int status;
        public List<Message> warnings = new List<Message>();
        public double temperature_supplyOut, relHumidity_supplyOut, temperature_exhaustOut, relHumidity_exhaustOut;
        public double exchangeEfficiencyDry_supply, exchangeEfficiencyWet_supply, heatRecoveryWet_supply;
        public double faceAirVelocity_supplyOut, faceAirVelocity_exhaustOut, st_pressureDrop_supplyOut, st_pressureDrop_exhaustOut;
        public double condensation_exhaustOut, weight;
    }

    public class RekCalculator
    {
        public void process(Recuperator r)
        {
            r.warnings.Clear();
            double side;
            switch (r.type)
            {
                case 4: side = 530; break;
                case 6: side = 810; break;
                case 7: side = 670; break;
                case 8: side = 950; break;
                default: r.status = 4; return;
            }
            if (r.stdAirVolume_supplyIn <= 0 || r.stdAirVolume_exhaustIn <= 0 || r.packageWidth <= 0 || r.plateDistance <= 0)
            {
                r.status = 3;
                return;
            }
            var package = new PlatePackage(side, r.packageWidth, r.plateDistance * 10, 0.15,
                r.stdAirVolume_supplyIn, r.temperature_supplyIn, r.relHumidity_supplyIn,
                r.stdAirVolume_exhaustIn, r.temperature_exhaustIn, r.relHumidity_exhaustIn, 101325);
            r.temperature_supplyOut = package.SupplyOutTemperature;
            r.relHumidity_supplyOut = package.SupplyOutHumidity;
            r.temperature_exhaustOut = package.ExhaustOutTemperature;
            r.relHumidity_exhaustOut = package.ExhaustOutHumidity;
            r.exchangeEfficiencyDry_supply = package.EfficiencyDry;
            r.exchangeEfficiencyWet_supply = package.EfficiencyWet;
            r.heatRecoveryWet_supply = package.HeatRecoveryWet;
            r.faceAirVelocity_supplyOut = package.SupplyFaceVelocity;
            r.faceAirVelocity_exhaustOut = package.ExhaustFaceVelocity;
            r.st_pressureDrop_supplyOut = package.SupplyPressureDrop;
            r.st_pressureDrop_exhaustOut = package.ExhaustPressureDrop;
            r.condensation_exhaustOut = package.Condensate;
            r.weight = package.Weight;
            if (package.Condensate > 0)
                r.warnings.Add(new Message { id = 1 });
            if (package.SupplyFaceVelocity > 3.5 || package.ExhaustFaceVelocity > 3.5)
                r.warnings.Add(new Message { id = 2 });
            r.status = r.warnings.Count > 0 ? 2 : 1;
        }
    }
}
