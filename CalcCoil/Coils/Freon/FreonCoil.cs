/*
 * Rates a finned refrigerant coil as a condenser or an evaporator for one entering air state, and
 * the whole calculation runs in the FreonCoil constructor. The constructor writes the capacity
 * back into the FreonUsageData object it is given. It then builds InputData with the leaving air,
 * and FreonResults with the velocity, pressure drop and codes. Static helpers supply the moist-air
 * psychrometrics.
 */
using System;
using CalcCoil.States;

namespace CalcCoil.Coils.Freon
{
    /// <summary>
    /// Состояние воздуха; relative humidity in %.
    /// </summary>
    public class AirParameters
    {
        /// <summary>
        /// The constructor reads both values with .Value, so a null in the entering air throws
        /// InvalidOperationException.
        /// </summary>
        public double? Temperature;
        public double? RelHumidity;
    }

    public class CoilInputData
    {
        public AirParameters AirParametersIn;
        public AirParameters AirParametersOut;
    }

    /// <summary>
    /// Capacity in W, air flow in m³/h.
    /// </summary>
    public class CoilUsageData
    {
        /// <summary>
        /// FreonCoil overwrites this with its result, so after construction it holds an output.
        /// </summary>
        public double CoilCapacity;
        public double AirVolFlowrate;
    }

    /// <summary>
    /// The refrigerant side: temperatures in °C.
    /// </summary>
    public class FreonUsageData : CoilUsageData
    {
        public RefrigerantType RefrigerantType;
        public RefrigerantStepsConfiguration StepsConfiguration;
        /// <summary>
        /// Only the one of these that matches the condenser flag is read, as the constant
        /// refrigerant temperature.
        /// </summary>
        public double EvaporationTemperature;
        public double CondensationTemperature;
        public double Subcooling;
        public double Superheating;
        public double HotGasTemperature;
    }

    public class FreonResults
    {
        public double AirVelocity;
        public double CalculatedAirWetPressureDrop;
        public string CoilNomenclature;
        public string DistributorCode;
    }

    /// <summary>
    /// Фреоновый теплообменник: a condenser or an evaporator rated at its refrigerant
    /// temperature. The finned block (height and length in mm, rows of 25 mm depth, fin spacing
    /// in mm) gives the outer area; the air leaves by effectiveness-NTU with the refrigerant at
    /// a constant temperature. An evaporator colder than the air's dew point dehumidifies: the
    /// leaving air lies on the line from the entering state to saturation at the refrigerant
    /// temperature.
    /// </summary>
    public class FreonCoil
    {
        private const double RowDepth = 25;
        private const double TubePitch = 25;

        public CoilInputData InputData { get; private set; }
        public CoilUsageData UsageData { get { return UsageDataFreon; } }
        public FreonUsageData UsageDataFreon { get; private set; }
        public FreonResults FreonResults { get; private set; }

        public FreonCoil(double finnedHeight, double finnedLength, int rows, double finSpacing, bool condenser,
                         AirParameters airIn, double atmPressure, FreonUsageData usageData)
        {
            UsageDataFreon = usageData;
            double faceArea = finnedHeight * finnedLength * 1e-6;
            // An air flow of 3600 m³/h over a 500×1000 mm face (0.5 m²) gives 2 m/s, the case
            // traced below.
            double velocity = usageData.AirVolFlowrate / 3600 / faceArea;
            double tIn = airIn.Temperature.Value;
            double xIn = HumidityRatio(tIn, airIn.RelHumidity.Value, atmPressure);
            // Ideal-gas density times m³/s gives kg/s. At 101325 Pa and 20 °C the density is 1.204
            // kg/m³, so the mass flow is 1.204 kg/s.
            double airMass = atmPressure / (287.05 * (tIn + 273.15)) * usageData.AirVolFlowrate / 3600;

            // Both fin faces count across each 25 mm row: 0.5×4 rows×50/2 mm spacing = 50 m².
            double outerArea = faceArea * rows * 2 * RowDepth / finSpacing;
            double airSide = 38 * Math.Sqrt(velocity / 2.5);
            // At 2 m/s, airSide is 34. With the 0.01 added resistance, 50/0.0394 = 1268 W/K, which
            // over 1.204×1019.5 = 1227 W/K gives NTU 1.03 and effectiveness 0.64.
            double ntu = outerArea / (1 / airSide + 0.01) / (airMass * (1006 + 1860 * xIn));
            double effectiveness = 1 - Math.Exp(-ntu);

            double refrigerant = condenser ? usageData.CondensationTemperature : usageData.EvaporationTemperature;
            // An evaporator at 5 °C gives 20 + 0.64×(5 − 20) = 10.3 °C.
            double tOut = tIn + effectiveness * (refrigerant - tIn);
            double xOut = xIn;
            double saturated = HumidityRatio(refrigerant, 100, atmPressure);
            // Condensers never change the moisture. Air at 20 °C and 50 % (x 0.00724) over 5 °C
            // (saturated 0.0054) is wet, so x falls to 0.0061.
            bool wet = !condenser && saturated < xIn;
            if (wet)
                xOut = xIn - effectiveness * (xIn - saturated);

            // Abs makes heating and cooling both positive. The enthalpy difference includes latent
            // heat.
            usageData.CoilCapacity = Math.Abs(airMass * (Enthalpy(tOut, xOut) - Enthalpy(tIn, xIn)));
            InputData = new CoilInputData
            {
                AirParametersIn = airIn,
                AirParametersOut = new AirParameters { Temperature = tOut, RelHumidity = RelativeHumidity(tOut, xOut, atmPressure) }
            };
            // Tubes per row times rows, eight per circuit, at least one: 500 mm and 4 rows give
            // 20×4/8, so D10.
            int circuits = Math.Max(1, (int)(finnedHeight / TubePitch) * rows / 8);
            // The dry drop is rows×2.3×v^1.8, which is 32 Pa at 4 rows and 2 m/s. A wet coil adds
            // 30 %.
            FreonResults = new FreonResults
            {
                AirVelocity = velocity,
                CalculatedAirWetPressureDrop = rows * 2.3 * Math.Pow(velocity, 1.8) * (wet ? 1.3 : 1),
                CoilNomenclature = string.Format("FC-{0}-{1}R-{2}x{3}-{4}", condenser ? "C" : "E", rows, finnedHeight, finnedLength, finSpacing),
                DistributorCode = condenser ? "" : string.Format("D{0}", circuits)
            };
        }

        private static double SaturationPressure(double temperature)
        {
            return temperature < 0
                ? 611.2 * Math.Exp(22.46 * temperature / (272.62 + temperature))
                : 611.2 * Math.Exp(17.62 * temperature / (243.12 + temperature));
        }

        private static double HumidityRatio(double temperature, double relHumidity, double atmPressure)
        {
            double vapour = relHumidity / 100 * SaturationPressure(temperature);
            return 0.622 * vapour / (atmPressure - vapour);
        }

        private static double RelativeHumidity(double temperature, double humidityRatio, double atmPressure)
        {
            // Inverts HumidityRatio, clamped so that a state past saturation reads 100.
            return Math.Min(100, 100 * humidityRatio * atmPressure / (0.622 + humidityRatio) / SaturationPressure(temperature));
        }

        private static double Enthalpy(double temperature, double humidityRatio)
        {
            // Gives J per kg of dry air from 0 °C: 1006 for dry air, plus vapour at 2501000 and
            // 1860 per K.
            return 1006 * temperature + humidityRatio * (2501000 + 1860 * temperature);
        }
    }
}
