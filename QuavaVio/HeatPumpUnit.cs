using System;
using System.Collections.Generic;
using System.Linq;
using CalcCoil.Coils.Freon;

namespace QuavaVio
{
    /// <summary>
    /// Šilumos siurblio įrenginys: the base of the Verso and Domekt units. In heating the
    /// condenser warms the supply air and the evaporator cools the exhaust air; in cooling the
    /// evaporator cools the supply air and the condenser rejects heat to the exhaust air. Each
    /// residual method below sizes a coil at the trial temperature, stores its capacity (W) in
    /// ResultsTable under that temperature and returns the relative balance that the root finder
    /// drives to zero.
    /// </summary>
    public abstract class HeatPumpUnit
    {
        public UsageData UsageData;
        public int ErrorCode;
        public CoilGeometry CoilGeometry;
        public FreonCoil Condenser;
        public FreonCoil Evaporator;
        public double COP;
        public double maxCurrent;
        public double[] freonMass;
        public int compressorUsed;
        public string[] compressorModel = new string[3];
        public double[] comprCapacity = new double[3];
        public double[] comprInput = new double[3];
        public double[] comprCurrent = new double[3];
        public double[] refrFlow = new double[3];

        internal double evapTemp;
        internal double condTemp;
        internal double hotGasTemp;
        internal double speed;
        internal double min_speed;
        internal double max_speed;
        internal double t_min;
        internal double t_max;
        internal double pReikalaujama;
        internal Dictionary<double, double> ResultsTable = new Dictionary<double, double>();
        internal alglib.spline3dinterpolant s_da_verso;
        internal alglib.spline2dinterpolant s_da_domekt;

        internal abstract void CalculateHeatingMode();
        internal abstract void CalculateCoolingMode();
        internal abstract void SetCompressorModels(int ahuSize, int compressor);
        internal abstract void CompressorCalc(string model, double voltage, double net_frequency, int phases, int ref_type, double evap_temp, double cond_temp, double subcool, double superheat, double speed, ref double capacity, ref double input, ref double current, ref double flow);
        internal abstract int CheckDefaultFlowrates(int ahuSize);
        internal abstract double T_evap_min();
        internal abstract double T_evap_max();
        internal abstract double T_cond_min();
        internal abstract double T_cond_max();

        /// <summary>
        /// A unit without a larger compressor: 2, the air flow fits none.
        /// </summary>
        internal virtual int CheckAdditionalFlowrates(int ahuSize)
        {
            return 2;
        }

        /// <summary>
        /// Kondenseris tiekiamame ore (šildymas).
        /// </summary>
        internal double CondenserCapacityHeating(double t)
        {
            Condenser = Coil(true, UsageData.tAirInSupply, UsageData.rhAirInSupply, UsageData.airVolumeFlowRateSupply, evapTemp, t);
            return Condenser.UsageDataFreon.CoilCapacity;
        }

        /// <summary>
        /// Kondenseris šalinamame ore (aušinimas).
        /// </summary>
        internal double CondenserCapacityCooling(double t)
        {
            Condenser = Coil(true, UsageData.tAirInExhaust, UsageData.rhAirInExhaust, UsageData.airVolumeFlowRateExhaust, evapTemp, t);
            return Condenser.UsageDataFreon.CoilCapacity;
        }

        /// <summary>
        /// Garintuvas tiekiamame ore (aušinimas).
        /// </summary>
        internal double EvaporatorCapacity(double tEvap, double tCond)
        {
            Evaporator = Coil(false, UsageData.tAirInSupply, UsageData.rhAirInSupply, UsageData.airVolumeFlowRateSupply, tEvap, tCond);
            return Evaporator.UsageDataFreon.CoilCapacity;
        }

        /// <summary>
        /// The condenser at t against the requested supply temperature.
        /// </summary>
        internal double CondTempCalcWinter(double t)
        {
            ResultsTable[t] = CondenserCapacityHeating(t);
            return SupplyOffset(Condenser);
        }

        /// <summary>
        /// The evaporator in the exhaust air at t against the compressors' capacity at t.
        /// </summary>
        internal double EvapTempCalcWinter(double t)
        {
            Evaporator = Coil(false, UsageData.tAirInExhaust, UsageData.rhAirInExhaust, UsageData.airVolumeFlowRateExhaust, t, condTemp);
            ResultsTable[t] = Evaporator.UsageDataFreon.CoilCapacity;
            Compressors(t, condTemp, speed);
            return Balance(ResultsTable[t], comprCapacity.Sum());
        }

        /// <summary>
        /// The condenser at t against the compressors' heat (capacity and input) at t.
        /// </summary>
        internal double CondTempCalcWinterBad(double t)
        {
            ResultsTable[t] = CondenserCapacityHeating(t);
            Compressors(evapTemp, t, speed);
            return Balance(ResultsTable[t], comprCapacity.Sum() + comprInput.Sum());
        }

        internal double CondTempEvapTempCalc(double t)
        {
            return CondTempCalcWinterBad(t);
        }

        internal double SpeedCalcWinter(double s)
        {
            Compressors(evapTemp, condTemp, s);
            return Balance(comprCapacity.Sum() + comprInput.Sum(), pReikalaujama);
        }

        /// <summary>
        /// The evaporator at t against the requested supply temperature; falls as t rises.
        /// </summary>
        internal double EvapTempCalcSummer(double t)
        {
            ResultsTable[t] = EvaporatorCapacity(t, condTemp);
            return -SupplyOffset(Evaporator);
        }

        /// <summary>
        /// The evaporator at t against the compressors' capacity at t.
        /// </summary>
        internal double EvapTempCalcSummerBad(double t)
        {
            ResultsTable[t] = EvaporatorCapacity(t, condTemp);
            Compressors(t, condTemp, speed);
            return Balance(ResultsTable[t], comprCapacity.Sum());
        }

        internal double EvapTempCondTempCalc(double t)
        {
            return -EvapTempCalcSummerBad(t);
        }

        /// <summary>
        /// The condenser in the exhaust air at t against the compressors' heat at t.
        /// </summary>
        internal double CondTempCalcSummer(double t)
        {
            ResultsTable[t] = CondenserCapacityCooling(t);
            Compressors(evapTemp, t, speed);
            return Balance(ResultsTable[t], comprCapacity.Sum() + comprInput.Sum());
        }

        internal double SpeedCalcSummer(double s)
        {
            Compressors(evapTemp, condTemp, s);
            return Balance(comprCapacity.Sum(), pReikalaujama);
        }

        internal double SpeedCalcSummerCondLimit(double s, double heatLimit)
        {
            Compressors(evapTemp, condTemp, s);
            return Balance(comprCapacity.Sum() + comprInput.Sum(), heatLimit);
        }

        /// <summary>
        /// Karšto garo temperatūra: the discharge temperature rises with the lift from
        /// evaporating to condensing temperature, over the 6 K suction superheat.
        /// </summary>
        internal void CalculateHotGasTemp()
        {
            hotGasTemp = condTemp + 0.45 * (condTemp - evapTemp) + 6;
            Condenser.UsageDataFreon.HotGasTemperature = hotGasTemp;
        }

        /// <summary>
        /// The compressors as the units call them: the first at the given speed, the others at
        /// a fixed speed on the 400 V, 50 Hz net; 5 K subcooling and 6 K superheat.
        /// </summary>
        private void Compressors(double tEvap, double tCond, double s)
        {
            CompressorCalc(compressorModel[0], 0, 0, 3, 2, tEvap, tCond, 5, 6, s, ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
            CompressorCalc(compressorModel[1], 400, 50, 3, 2, tEvap, tCond, 5, 6, 0, ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
            CompressorCalc(compressorModel[2], 400, 50, 3, 2, tEvap, tCond, 5, 6, 0, ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]);
        }

        private FreonCoil Coil(bool condenser, double airTemperature, double airRelHumidity, double airVolFlowrate, double tEvap, double tCond)
        {
            return new FreonCoil(CoilGeometry.Height, CoilGeometry.Length, CoilGeometry.Rows, CoilGeometry.FinSpacing, condenser,
                new AirParameters { Temperature = airTemperature, RelHumidity = airRelHumidity }, UsageData.atmPressure,
                new FreonUsageData
                {
                    AirVolFlowrate = airVolFlowrate, RefrigerantType = UsageData.fluidType, EvaporationTemperature = tEvap,
                    CondensationTemperature = tCond, Subcooling = 5, Superheating = 6, HotGasTemperature = hotGasTemp
                });
        }

        /// <summary>
        /// How far the supply air leaving the coil lies above the requested temperature, relative
        /// to the requested change (at least 1 K).
        /// </summary>
        private double SupplyOffset(FreonCoil coil)
        {
            return (coil.InputData.AirParametersOut.Temperature.Value - UsageData.tAirOutSupply) / Math.Max(1, Math.Abs(UsageData.tAirOutSupply - UsageData.tAirInSupply));
        }

        private static double Balance(double value, double target)
        {
            return (value - target) / target;
        }
    }
}
