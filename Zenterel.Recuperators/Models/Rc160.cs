/*
 * Models one recuperator unit and derives the conditions of its four air streams. The constructor
 * validates the flow and computes a corrected mass flow. It evaluates a quadratic effectiveness
 * fit (EDroog) at that flow and builds one EstimationOfEffectiveness from it and the context.
 * Calculate builds the indoor and outside streams from the context, and the waste and fresh
 * streams from index 6 of the estimation outputs, swapped when ChangeFlows is set. It then wraps
 * all four in result objects together with a flow-based pressure drop. The estimation is built
 * once, but every property reads the context again on each access.
 */
using System;
using System.IO;
using Zenterel.Recuperators.Context;
using Zenterel.Recuperators.Context.Result;

namespace Zenterel.Recuperators.Models
{
    /// <summary>
    /// Same model structure as Ru160, with its own coefficients and flow limit.
    /// </summary>
    public class Rc160 : IRecuperator
    {
        /// <summary>
        /// Read again on every property access, whereas the estimation only holds the values passed
        /// to it in the constructor.
        /// </summary>
        private readonly RecuperatorContext _context;
        /// <summary>
        /// Ml * RatioHe * RatioMcp; for example 0.25 * 2 * 1 gives 0.5, the value used in the
        /// effectiveness example below.
        /// </summary>
        private readonly double _massFlow_H4;
        /// <summary>
        /// Coefficients of the quadratic in EDroog; with _massFlow_H4 = 0.5 it gives 3.4027*0.25 -
        /// 1.8412*0.5 + 0.9676 ≈ 0.898.
        /// </summary>
        private double _effectiveness_H9 = 3.40265112;
        /// <summary>
        /// The quadratic has its minimum at _massFlow_H4 = I9 / (2 * H9) ≈ 0.271, where EDroog ≈
        /// 0.9676 - 0.2491 ≈ 0.719. Below that flow, effectiveness rises as flow falls.
        /// </summary>
        private double _effectiveness_I9 = 1.841162579;
        private double _effectiveness_J9 = 0.96757876;
        /// <summary>
        /// Pressure drop coefficients; at i6 = 100 they give 0.000334*10000 + 0.1044*100 ≈ 13.8.
        /// </summary>
        private double _pressureDrop_H12 = 0.000334003777808869;
        private double _pressureDrop_I12 = 0.104410416958165;

        /// <summary>
        /// Built once in the constructor; every stream value taken from its arrays uses index 6.
        /// </summary>
        private readonly EstimationOfEffectiveness _estimationOfEffectiveness;

        /// <summary>
        /// Denominator of SensibleFreshAir; with Mcp = 100, Thot = 20 and Tcold = 0 it is 2000.
        /// </summary>
        internal double PotentialSensibleHeat => _context.Mcp * (_context.Thot - _context.Tcold);
        /// <summary>
        /// Reads index 6 of the estimation arrays; becomes infinite or NaN when Thot equals Tcold.
        /// </summary>
        internal double SensibleFreshAir => _estimationOfEffectiveness._q[6] / PotentialSensibleHeat;
        /// <summary>
        /// Recomputed on each read, but it returns the same value because _massFlow_H4 is readonly
        /// and nothing in this class reassigns the coefficients. It is read both by the constructor
        /// and by Calculate.
        /// </summary>
        internal double EDroog => _effectiveness_H9 * _massFlow_H4 * _massFlow_H4 - _effectiveness_I9 * _massFlow_H4 + _effectiveness_J9;

        internal double Twaste
        {
            get
            {
                // ChangeFlows swaps the waste and fresh outputs; keep the four properties
                // consistent with each other.
                return _context.ChangeFlows ? _estimationOfEffectiveness._t4[6] : _estimationOfEffectiveness._T2nieuw[6];
            }
        }

        internal double Tfresh
        {
            get
            {
                return _context.ChangeFlows? _estimationOfEffectiveness._T2nieuw[6]: _estimationOfEffectiveness._t4[6];
            }
        }

        /// <summary>
        /// RH4 is a scalar property of the estimation, while _rh2 is read at index 6. The stream
        /// methods multiply these values by a saturation pressure, so they are fractions, not
        /// percentages.
        /// </summary>
        internal double RHwaste
        {
            get
            {
                return _context.ChangeFlows? _estimationOfEffectiveness.RH4: _estimationOfEffectiveness._rh2[6];
            }
        }

        internal double RHfresh
        {
            get
            {
                return _context.ChangeFlows? _estimationOfEffectiveness._rh2[6]: _estimationOfEffectiveness.RH4;
            }
        }


        /// <summary>
        /// Exactly 700 is accepted, and zero or negative flows are not checked here. Either
        /// exception leaves no object constructed.
        /// </summary>
        public Rc160(RecuperatorContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            // Flows above 700 are rejected for this model.
            if (context.Flow > 700)
                throw new InvalidDataException("Please choose a lower flow!");

            _context = context;

            // Must come before the estimation, which reads EDroog, which in turn uses this field.
            _massFlow_H4 = context.Ml * context.RatioHe * context.RatioMcp;

            // Physical constants: Kelvin offset, densities of air and vapour, standard pressure,
            // latent heat; keep them equal to the literals used in the stream methods.
            _estimationOfEffectiveness = new EstimationOfEffectiveness(EDroog, context.Tcold, context.Thot, context.TcHot, context.Mcp, Constants.Constants.T0, context.MdampHot, Constants.Constants.Rlucht, Constants.Constants.RDamp, Constants.Constants.Pr, context.MlDryHot, Constants.Constants.Hc,
                context.MdampCold, context.MlDryCold);
        }

        /// <summary>
        /// The four stream methods do not depend on each other; they only have to exist before the
        /// result objects that take them. Each call recomputes everything and returns new objects.
        /// The summary Overview reports effectiveness from SensibleFreshAir, while the
        /// Effectiveness result receives EDroog.
        /// </summary>
        public ICalculationResult Calculate()
        {
            IndoorOverview indoorOverview = CalculateIndoor();
            WasteOverview wasteOverview = CalculateWaste();
            OutsideOverview outsideOverview = CalculateOutside();
            FreshOverview freshOverview = CalculateFresh();

            // Built from the context alone, unlike HeatTransferred, which also takes the four
            // stream overviews.
            PotentialHeatTransferred potentialHeatTransferred = new PotentialHeatTransferred(_context);
            HeatTransferred heatTransferred = new HeatTransferred(_context, indoorOverview, wasteOverview, outsideOverview,
                freshOverview);
            Effectiveness effectiveness = new Effectiveness(EDroog, heatTransferred, potentialHeatTransferred);
            CondensationAndEvaporization condensationAndEvaporization = new CondensationAndEvaporization(_context,
                wasteOverview, freshOverview);

            // Scalar summary: effectiveness in percent, pressure drop, and heat transferred from
            // the estimation's T4.
            Overview overview = new Overview()
            {
                Effectiveness = CalculateEffectiveness(),
                PressureDrop = CalculatePressureDrop(),
                HeatTransferred = CalculateHeatTransfered()
            };

            CalculationResult calculationResult = new CalculationResult()
            {
                Effectiveness = effectiveness,
                PotentialHeatTransferred = potentialHeatTransferred,
                HeatTransferred = heatTransferred,
                CondensationAndEvaporization = condensationAndEvaporization,

                Overview = overview,
                Indoor = indoorOverview,
                Waste = wasteOverview,
                Outside = outsideOverview,
                Fresh = freshOverview
            };

            return calculationResult;
        }

        private double CalculateHeatTransfered()
        {
            return HeatTransferred;
        }

        private double CalculatePressureDrop()
        {
            return PressureDrop;
        }

        private double CalculateEffectiveness()
        {
            // For example, _q[6] = 1500 over a potential of 2000 gives 0.75, reported as 75.
            return 100 * SensibleFreshAir;
        }

        #region Waste stream

        /// <summary>
        /// Product of the flow and four correction ratios, with the volume ratio evaluated at the
        /// current waste temperature.
        /// </summary>
        private double VolFlow => _context.Flow * _context.RatioVisc * _context.RatioVolFl(Twaste) * _context.RatioHe *
                                 _context.RatioMoist;

        private double Calculate_I6()
        {
            // Flow 100 with RatioHe 1 gives 100, the input of the pressure-drop example.
            return _context.Flow * _context.RatioHe;
        }

        public double PressureDrop
        {
            get
            {
                var i6 = Calculate_I6();
                // At the 700 flow limit with RatioHe 1, this gives 0.000334 * 490000 + 0.1044 *
                // 700 ≈ 163.7 + 73.1 ≈ 236.7. It is never negative for a non-negative i6.
                return i6 * i6 * _pressureDrop_H12 + i6 * _pressureDrop_I12;
            }
        }

        /// <summary>
        /// Uses the scalar T4 rather than the index-6 arrays, so ChangeFlows does not affect it.
        /// With T4 = 15, Tcold = 0 and Mcp = 100 it gives 1500.
        /// </summary>
        public double HeatTransferred => (_estimationOfEffectiveness.T4 - _context.Tcold) * _context.Mcp;

        #endregion

        #region Fresh Stream

        private FreshOverview CalculateFresh()
        {
            FreshOverview result = new FreshOverview()
            {
                Temperature = Tfresh,
                RelativeHumidity = RHfresh,
                MassFlowDryAir = _context.MlDry3
            };

            // At 20 °C this gives about 1.205 kg/m³, and the volume below is hourly.
            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0));
            result.RhoDryAir = rhoDryAir;
            // With MlDry3 = 0.1 at 20 °C: 3600 * 0.1 / 1.205 ≈ 298.8 per hour.
            double flowDryAir = 3600 * _context.MlDry3 / rhoDryAir;
            result.FlowDryAir = flowDryAir;

            // Saturation pressure in Pa; partial pressure below scales it by the relative
            // humidity.
            double saturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Tfresh + Constants.Constants.T0)));
            result.SaturationPressure = saturationPressure;
            // At 20 °C the saturation pressure works out to about 2333 Pa, so RHfresh = 0.5 gives
            // about 1167 Pa.
            double partialPressureH2O = saturationPressure * RHfresh;
            result.PartialPressureH2O = partialPressureH2O;
            // Becomes infinite if the partial pressure reaches 101325.
            double massflowMoisture = _context.MlDry3 * 0.6215777262180975 * partialPressureH2O / (Constants.Constants.Pr - partialPressureH2O);
            // With MlDry3 = 0.1 and 1167 Pa: 0.1 * 0.6216 * 1167 / 100158 ≈ 0.000724.
            result.MassflowMoisture = massflowMoisture;

            // Adds the vapour volume, using RDamp scaled to the stream temperature the same way as
            // the dry-air density.
            result.FlowWetAir = flowDryAir + (3600 * massflowMoisture / Constants.Constants.RDamp * (Constants.Constants.T0 / (Tfresh + Constants.Constants.T0)));

            double enthalphyFlow = _context.Mcp * Tfresh + 2.454111E+06 * massflowMoisture;
            // Sensible part from the context-wide Mcp plus 2.454111E+06 per unit of moisture. With
            // Mcp = 100, 20 °C and 0.000724 moisture, this gives about 2000 + 1777 = 3777.
            // Enthalphy below then comes to 3777 / 0.100724 / 1000 ≈ 37.5.
            result.EnthalphyFlow = enthalphyFlow;
            // The denominator is this stream's own moisture and dry-air flow, as in every stream.
            result.Enthalphy = enthalphyFlow / (massflowMoisture + _context.MlDry3) / 1000;
            // Dew point in °C from the inverted saturation curve; zero humidity gives NaN.
            result.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            // For 1167 Pa, StartCondensation above comes to about 9.1 °C. That is below the 20 °C
            // stream temperature, as a dew point at 50 percent humidity should be.
            return result;
        }

        #endregion

        #region Outside stream

        /// <summary>
        /// Every input here comes from the context, so this stream is independent of ChangeFlows,
        /// EDroog and the estimation.
        /// </summary>
        private OutsideOverview CalculateOutside()
        {
            OutsideOverview result = new OutsideOverview()
            {
                Temperature = _context.Tout,
                RelativeHumidity = _context.RHout,
                MassflowMoisture = _context.Mdamp3,
                MassFlowDryAir = _context.MlDry3
            };



            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0));
            result.RhoDryAir = rhoDryAir;
            result.FlowDryAir = 3600 * _context.MlDry3 / rhoDryAir;
            // The outdoor moisture flow is taken from the context rather than from relative
            // humidity.
            result.FlowWetAir = result.FlowDryAir + (3600 * _context.Mdamp3 / Constants.Constants.RDamp * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0)));

            // Uses the context's Mdamp3 for both the latent part and the divisor of Enthalphy.
            double enthalphyFlow = _context.Mcp * result.Temperature + 2.454111E+06 * _context.Mdamp3;
            result.EnthalphyFlow = enthalphyFlow;
            result.Enthalphy = enthalphyFlow / (_context.Mdamp3 + _context.MlDry3) / 1000;


            // The partial pressure takes Psat3 from the context, while the stored
            // SaturationPressure below is computed here from Tout.
            double partialPressureH2O = _context.Psat3 * _context.RHout;
            result.PartialPressureH2O = partialPressureH2O;
            result.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            result.SaturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Tout + Constants.Constants.T0)));
            return result;
        }
        #endregion

        #region Waste Stream

        /// <summary>
        /// Same sequence as the fresh stream, but it takes Twaste and RHwaste from the estimation.
        /// Each read of those goes through the ChangeFlows switch again and yields the same value.
        /// </summary>
        private WasteOverview CalculateWaste()
        {
            WasteOverview result = new WasteOverview()
            {
                Temperature = Twaste,
                RelativeHumidity = RHwaste,
                MassFlowDryAir = _context.MlDry1
            };

            // Same saturation curve as the fresh stream; at 20 °C it gives about 2333 Pa.
            double saturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Twaste + Constants.Constants.T0)));
            result.SaturationPressure = saturationPressure;
            double partialPressureH2O = saturationPressure * RHwaste;
            result.PartialPressureH2O = partialPressureH2O;
            // The waste stream shares the indoor dry mass flow MlDry1.
            double massflowMoisture = _context.MlDry1 * 0.6215777262180975 * result.PartialPressureH2O / (Constants.Constants.Pr - result.PartialPressureH2O);

            result.MassflowMoisture = massflowMoisture;


            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0));
            result.RhoDryAir = rhoDryAir;
            result.FlowDryAir = 3600 * _context.MlDry1 / rhoDryAir;
            result.FlowWetAir = result.FlowDryAir + (3600 * massflowMoisture / Constants.Constants.RDamp * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0)));

            double enthalphyFlow = _context.Mcp * Twaste + 2.454111E+06 * massflowMoisture;
            result.EnthalphyFlow = enthalphyFlow;
            // The divisor is this stream's computed moisture plus MlDry1.
            result.Enthalphy = enthalphyFlow / (massflowMoisture + _context.MlDry1) / 1000;
            result.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            return result;
        }
        #endregion

        #region Indoor Stream

        private IndoorOverview CalculateIndoor()
        {
            // The stored MassflowMoisture is derived from Ppart1, while FlowWetAir and the
            // enthalpy below use the context's Mdamp1.
            IndoorOverview result = new IndoorOverview()
            {
                Temperature = _context.Troom,
                RelativeHumidity = _context.RHroom,
                MassFlowDryAir = _context.MlDry1,
                MassflowMoisture = _context.MlDry1 * 0.6215777262180975 * _context.Ppart1 / (Constants.Constants.Pr - _context.Ppart1)
            };


            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0));
            result.RhoDryAir = rhoDryAir;
            result.FlowDryAir = 3600 * _context.MlDry1 / rhoDryAir;
            // Vapour volume from Mdamp1, scaled to Troom.
            result.FlowWetAir = result.FlowDryAir + 3600 * _context.Mdamp1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0));
            double enthalphyFlow = _context.Mcp * result.Temperature + 2.454111E+06 * _context.Mdamp1;
            result.EnthalphyFlow = enthalphyFlow;
            result.Enthalphy = enthalphyFlow / (_context.Mdamp1 + _context.MlDry1) / 1000;


            // Psat1 * RHroom from the context; StartCondensation below repeats the same product
            // inline.
            double partialPressureH2O = _context.Psat1 * _context.RHroom;
            result.PartialPressureH2O = partialPressureH2O;
            result.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(_context.Psat1 * _context.RHroom / 100)))) - Constants.Constants.T0;
            // Computed from Troom with the curve used for the other streams, independently of
            // Psat1.
            result.SaturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Troom + Constants.Constants.T0)));
            return result;
        }
        #endregion
    }
}
