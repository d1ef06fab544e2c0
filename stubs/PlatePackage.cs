// Part of the stand-ins for the outside plate exchanger engines (H2 and RekPlus, see their files):
// the air physics they share. A plate package of square plates of a given side, stacked over a
// given length with a given spacing, carries the two air streams in alternate channels. Heat
// transfer is by effectiveness-NTU for cross-flow with both streams unmixed, with laminar flow
// between parallel plates; the pressure drop is the laminar channel friction plus inlet and
// outlet losses.
using System;

namespace Stubs
{
    internal sealed class PlatePackage
    {
        private const double AirConductivity = 0.026;
        private const double AirViscosity = 1.81e-5;
        private const double PlateConductivity = 200;
        private const double AluminiumDensity = 2700;
        private const double LatentHeat = 2.45e6;

        public double SupplyOutTemperature, SupplyOutHumidity, ExhaustOutTemperature, ExhaustOutHumidity;
        public double EfficiencyDry, EfficiencyWet, ExhaustEfficiency, HeatRecoveryDry, HeatRecoveryWet;
        public double SupplyFaceVelocity, ExhaustFaceVelocity, SupplyPressureDrop, ExhaustPressureDrop;
        public double Condensate, Ntu, Area, Plates, Weight;

        /// <summary>
        /// Sizes in mm, flows in m³/h, temperatures in °C, humidities in %, pressure in Pa.
        /// Heat recovery is in kW, positive when the supply is warmed; condensate in kg/h, from
        /// the exhaust when it is the warmer stream and cools below its dew point.
        /// </summary>
        public PlatePackage(double side, double length, double spacing, double thickness,
            double supplyFlow, double supplyTemperature, double supplyHumidity,
            double exhaustFlow, double exhaustTemperature, double exhaustHumidity, double pressure)
        {
            Size(side, length, spacing, thickness);
            if (supplyFlow <= 0 || exhaustFlow <= 0)
                throw new ArgumentException("The air flows must be positive.");
            double plateSide = side / 1000, gap = spacing / 1000, hydraulicDiameter = 2 * gap;
            double freeArea = Plates / 2 * gap * plateSide, faceArea = plateSide * length / 1000;

            double supplyRatio = HumidityRatio(supplyTemperature, supplyHumidity, pressure);
            double exhaustRatio = HumidityRatio(exhaustTemperature, exhaustHumidity, pressure);
            double supplyMass = DryAirMass(supplyFlow, supplyTemperature, supplyRatio, pressure);
            double exhaustMass = DryAirMass(exhaustFlow, exhaustTemperature, exhaustRatio, pressure);
            double supplyCapacity = supplyMass * (1006 + 1860 * supplyRatio);
            double exhaustCapacity = exhaustMass * (1006 + 1860 * exhaustRatio);

            double filmCoefficient = 7.54 * AirConductivity / hydraulicDiameter;
            double transmittance = 1 / (2 / filmCoefficient + thickness / 1000 / PlateConductivity);
            double minimum = Math.Min(supplyCapacity, exhaustCapacity), ratio = minimum / Math.Max(supplyCapacity, exhaustCapacity);
            Ntu = transmittance * Area / minimum;
            double effectiveness = 1 - Math.Exp(Math.Pow(Ntu, 0.22) / ratio * (Math.Exp(-ratio * Math.Pow(Ntu, 0.78)) - 1));

            double heat = effectiveness * minimum * (exhaustTemperature - supplyTemperature);
            SupplyOutTemperature = supplyTemperature + heat / supplyCapacity;
            ExhaustOutTemperature = exhaustTemperature - heat / exhaustCapacity;
            EfficiencyDry = 100 * effectiveness * minimum / supplyCapacity;
            ExhaustEfficiency = 100 * effectiveness * minimum / exhaustCapacity;
            HeatRecoveryDry = heat / 1000;

            double exhaustOutRatio = exhaustRatio, saturated = SaturationRatio(ExhaustOutTemperature, pressure);
            double latent = 0;
            if (heat > 0 && exhaustRatio > saturated)
            {
                exhaustOutRatio = saturated;
                Condensate = exhaustMass * (exhaustRatio - saturated) * 3600;
                latent = Condensate / 3600 * LatentHeat;
                SupplyOutTemperature = Math.Min(exhaustTemperature, supplyTemperature + (heat + latent) / supplyCapacity);
            }
            HeatRecoveryWet = supplyCapacity * (SupplyOutTemperature - supplyTemperature) / 1000;
            EfficiencyWet = latent > 0 ? 100 * (SupplyOutTemperature - supplyTemperature) / (exhaustTemperature - supplyTemperature) : EfficiencyDry;
            SupplyOutHumidity = RelativeHumidity(SupplyOutTemperature, supplyRatio, pressure);
            ExhaustOutHumidity = RelativeHumidity(ExhaustOutTemperature, exhaustOutRatio, pressure);

            SupplyFaceVelocity = supplyFlow / 3600 / faceArea;
            ExhaustFaceVelocity = exhaustFlow / 3600 / faceArea;
            SupplyPressureDrop = PressureDrop(supplyFlow / 3600 / freeArea, plateSide, hydraulicDiameter, supplyTemperature, pressure);
            ExhaustPressureDrop = PressureDrop(exhaustFlow / 3600 / freeArea, plateSide, hydraulicDiameter, exhaustTemperature, pressure);
        }

        /// <summary>
        /// The package alone: plate count, heat transfer area (m²) and weight (kg) of the plates
        /// and four corner profiles.
        /// </summary>
        public PlatePackage(double side, double length, double spacing, double thickness)
        {
            Size(side, length, spacing, thickness);
        }

        private void Size(double side, double length, double spacing, double thickness)
        {
            if (side <= 0 || length <= 0 || spacing <= 0 || thickness <= 0)
                throw new ArgumentException("The package sizes must be positive.");
            Plates = Math.Floor(length / (spacing + thickness));
            Area = Plates * side * side / 1e6;
            Weight = Area * thickness / 1000 * AluminiumDensity + 4 * length / 1000 * 0.5;
        }

        private static double PressureDrop(double velocity, double plateSide, double hydraulicDiameter, double temperature, double pressure)
        {
            double density = pressure / (287.05 * (temperature + 273.15));
            return 48 * AirViscosity * velocity * plateSide / (hydraulicDiameter * hydraulicDiameter) + 1.5 * density * velocity * velocity / 2;
        }

        private static double SaturationPressure(double temperature)
        {
            return 611.2 * Math.Exp(17.62 * temperature / (243.12 + temperature));
        }

        private static double SaturationRatio(double temperature, double pressure)
        {
            double saturation = SaturationPressure(temperature);
            return 0.622 * saturation / (pressure - saturation);
        }

        private static double HumidityRatio(double temperature, double humidity, double pressure)
        {
            double vapour = humidity / 100 * SaturationPressure(temperature);
            return 0.622 * vapour / (pressure - vapour);
        }

        private static double RelativeHumidity(double temperature, double ratio, double pressure)
        {
            return Math.Min(100, 100 * ratio * pressure / (0.622 + ratio) / SaturationPressure(temperature));
        }

        private static double DryAirMass(double flow, double temperature, double ratio, double pressure)
        {
            double vapour = ratio * pressure / (0.622 + ratio);
            return (pressure - vapour) / (287.05 * (temperature + 273.15)) * flow / 3600;
        }
    }
}
