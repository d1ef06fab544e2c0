/*
 * Models one recuperator type by turning a RecuperatorContext into a CalculationResult for the
 * indoor, waste, outside and fresh air streams. The constructor rejects a null context or a flow
 * above 500, derives a mass-flow term and from it a dry effectiveness that seeds an
 * EstimationOfEffectiveness. The waste and fresh temperatures and humidities are read back from
 * that estimation's arrays. Calculate builds the four stream overviews first, feeds them to the
 * heat-transfer, effectiveness and condensation result types, and adds a summary of effectiveness,
 * pressure drop and heat transferred.
 */
using System;
using System.IO;
using Zenterel.Recuperators.Context;
using Zenterel.Recuperators.Context.Result;

namespace Zenterel.Recuperators.Models
{
    public class Ru160 : IRecuperator
    {
        private readonly RecuperatorContext _context;
        private readonly double _massFlow_H4;
        /// <summary>
        /// The three _effectiveness_ fields are the coefficients of the quadratic in EDroog, and
        /// the two _pressureDrop_ fields are the coefficients of the quadratic in PressureDrop.
        /// </summary>
        private double _effectiveness_H9 = 2.00430086;
        private double _effectiveness_I9 = 1.187764875;
        private double _effectiveness_J9 = 0.968817836;
        private double _pressureDrop_H12 = 0.000614715964740446;
        private double _pressureDrop_I12 = 0.243337169441727;

        private readonly EstimationOfEffectiveness _estimationOfEffectiveness;

        /// <summary>
        /// Mcp times the hot-cold temperature difference. When Thot equals Tcold this is zero, and
        /// SensibleFreshAir then becomes infinity or NaN from double division.
        /// </summary>
        internal double PotentialSensibleHeat => _context.Mcp * (_context.Thot - _context.Tcold);
        /// <summary>
        /// Ratio of the estimation's _q element at index 6 to the potential sensible heat;
        /// CalculateEffectiveness scales it by 100.
        /// </summary>
        internal double SensibleFreshAir => _estimationOfEffectiveness._q[6]/ PotentialSensibleHeat;
        /// <summary>
        /// Quadratic in _massFlow_H4: for 0.5 it gives 2.00430086*0.25 - 1.187764875*0.5 +
        /// 0.968817836 ≈ 0.876. The constructor reads it, so _massFlow_H4 must already be assigned.
        /// </summary>
        internal double EDroog => _effectiveness_H9 * _massFlow_H4 * _massFlow_H4 - _effectiveness_I9 * _massFlow_H4 + _effectiveness_J9;

        internal double Twaste
        {
            get
            {
                // ChangeFlows swaps which estimation array feeds the waste stream: _t4 when set,
                // _T2nieuw otherwise. Tfresh takes the other array, so the two never read the same
                // one.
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

        internal double RHwaste
        {
            get
            {
                // The same swap applies to humidity, pairing RH4 with the _rh2 element at index 6,
                // and RHfresh takes the other.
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


        public Ru160(RecuperatorContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            // A flow of exactly 500 is allowed; anything above throws before any field is set.
            if (context.Flow > 500)
                throw new InvalidDataException("Please choose a lower flow!");

            _context = context;

            // Product of three context values. It must be set before the next statement because
            // EDroog reads it.
            _massFlow_H4 = context.Ml * context.RatioHe * context.RatioMcp;

            // The estimation receives plain values once, here, while properties such as
            // PotentialSensibleHeat read _context on every access.
            _estimationOfEffectiveness = new EstimationOfEffectiveness(EDroog, context.Tcold, context.Thot, context.TcHot, context.Mcp, Constants.Constants.T0, context.MdampHot, Constants.Constants.Rlucht, Constants.Constants.RDamp, Constants.Constants.Pr, context.MlDryHot, Constants.Constants.Hc,
                context.MdampCold, context.MlDryCold);
        }

        public ICalculationResult Calculate()
        {
            // The four overviews are built first because HeatTransferred and
            // CondensationAndEvaporization take them as inputs. Each call builds new objects from
            // the estimation and context.
            IndoorOverview indoorOverview = CalculateIndoor();
            WasteOverview wasteOverview = CalculateWaste();
            OutsideOverview outsideOverview = CalculateOutside();
            FreshOverview freshOverview = CalculateFresh();

            PotentialHeatTransferred potentialHeatTransferred = new PotentialHeatTransferred(_context);
            HeatTransferred heatTransferred = new HeatTransferred(_context, indoorOverview, wasteOverview, outsideOverview,
                freshOverview);
            Effectiveness effectiveness = new Effectiveness(EDroog, heatTransferred, potentialHeatTransferred);
            CondensationAndEvaporization condensationAndEvaporization = new CondensationAndEvaporization(_context,
                wasteOverview, freshOverview);

            // This summary uses the class's own scalar results, separate from the HeatTransferred
            // and Effectiveness objects above: effectiveness as a percentage, the quadratic
            // pressure drop, and heat transferred from the estimation's T4.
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
            // Expresses SensibleFreshAir as a percentage, so 0.8 becomes 80.
            return 100*SensibleFreshAir;
        }

        #region Waste stream

        private double VolFlow => _context.Flow * _context.RatioVisc * _context.RatioVolFl(Twaste) * _context.RatioHe *
                                 _context.RatioMoist;

        private double Calculate_I6()
        {
            return _context.Flow*_context.RatioHe;
        }

        public double PressureDrop
        {
            get
            {
                var i6 = Calculate_I6();
                // Quadratic in flow scaled by RatioHe. For i6 = 100 it gives 100*100*0.000614716 +
                // 100*0.243337 ≈ 6.147 + 24.334 = 30.48.
                return i6 * i6 * _pressureDrop_H12 + i6 * _pressureDrop_I12;
            }
        }

        /// <summary>
        /// Rise of the estimation's T4 over Tcold, times Mcp. It is negative when T4 is below
        /// Tcold.
        /// </summary>
        public double HeatTransferred => (_estimationOfEffectiveness.T4 - _context.Tcold) * _context.Mcp;

        #endregion

        #region Fresh Stream

        private FreshOverview CalculateFresh()
        {
            // The fresh stream shares dry-air mass flow MlDry3 with the outside stream, while its
            // temperature and humidity come from the estimation.
            FreshOverview result = new FreshOverview()
            {
                Temperature = Tfresh,
                RelativeHumidity = RHfresh,
                MassFlowDryAir = _context.MlDry3
            };

            // Density is Rlucht scaled by T0 over absolute temperature. It equals Rlucht at a
            // temperature of 0 and falls as temperature rises, and the same form recurs in each
            // stream.
            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0));
            result.RhoDryAir = rhoDryAir;
            double flowDryAir = 3600 * _context.MlDry3 / rhoDryAir;
            result.FlowDryAir = flowDryAir;

            // Computes 100*exp(17.433 - 19513.7*(T+T0)^-1.27095), using Exp and Log for the power.
            // The absolute temperature must be positive, or Log yields NaN.
            double saturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Tfresh + Constants.Constants.T0)));
            result.SaturationPressure = saturationPressure;
            double partialPressureH2O = saturationPressure * RHfresh;
            result.PartialPressureH2O = partialPressureH2O;
            // Moisture grows with the partial pressure relative to the remainder Pr - p. As p
            // approaches Pr the denominator nears zero and the result grows without bound.
            double massflowMoisture = _context.MlDry3 * 0.6215777262180975 * partialPressureH2O / (Constants.Constants.Pr - partialPressureH2O);
            result.MassflowMoisture = massflowMoisture;

            // Adds the moisture's volume to the dry-air flow, using the same temperature scaling
            // as the density but with RDamp.
            result.FlowWetAir = flowDryAir + (3600 * massflowMoisture / Constants.Constants.RDamp * (Constants.Constants.T0 / (Tfresh + Constants.Constants.T0)));

            // Sensible part Mcp*T plus 2.454111E+06 times the moisture mass flow.
            double enthalphyFlow = _context.Mcp * Tfresh + 2.454111E+06 * massflowMoisture;
            result.EnthalphyFlow = enthalphyFlow;
            // Divides by this stream's own moisture and dry-air flow, as in all four streams.
            result.Enthalphy = enthalphyFlow / (massflowMoisture + _context.MlDry3) / 1000;
            // Inverts the saturation-pressure formula, since 0.7868130138872497 is 1/1.27095, so
            // this returns the temperature whose saturation pressure equals partialPressureH2O. A
            // partial pressure of zero drives the logarithms to infinity and gives exactly -T0.
            result.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            return result;
        }

        #endregion

        #region Outside stream

        private OutsideOverview CalculateOutside()
        {
            // Outside values come straight from the context (Tout, RHout, Mdamp3), not from the
            // estimation.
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
            result.FlowWetAir = result.FlowDryAir + (3600 * _context.Mdamp3 / Constants.Constants.RDamp * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0)));

            double enthalphyFlow = _context.Mcp * result.Temperature + 2.454111E+06 * _context.Mdamp3;
            result.EnthalphyFlow = enthalphyFlow;
            result.Enthalphy = enthalphyFlow / (_context.Mdamp3 + _context.MlDry3) / 1000;


            // Partial pressure uses the context's Psat3, while SaturationPressure below is
            // recomputed from Tout, so the two are independent values.
            double partialPressureH2O = _context.Psat3 * _context.RHout;
            result.PartialPressureH2O = partialPressureH2O;
            result.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            result.SaturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Tout + Constants.Constants.T0)));
            return result;
        }
        #endregion

        #region Waste Stream

        private WasteOverview CalculateWaste()
        {
            // The waste stream shares MlDry1 with the indoor stream. Its temperature and humidity
            // come from the estimation through Twaste and RHwaste.
            WasteOverview result = new WasteOverview()
            {
                Temperature = Twaste,
                RelativeHumidity = RHwaste,
                MassFlowDryAir = _context.MlDry1
            };

            // Each access of Twaste or RHwaste re-evaluates ChangeFlows and reads the estimation
            // array again.
            double saturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Twaste + Constants.Constants.T0)));
            result.SaturationPressure = saturationPressure;
            double partialPressureH2O = saturationPressure * RHwaste;
            result.PartialPressureH2O = partialPressureH2O;
            double massflowMoisture = _context.MlDry1 * 0.6215777262180975 * result.PartialPressureH2O / (Constants.Constants.Pr - result.PartialPressureH2O);

            result.MassflowMoisture = massflowMoisture;


            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0));
            result.RhoDryAir = rhoDryAir;
            result.FlowDryAir = 3600 * _context.MlDry1 / rhoDryAir;
            result.FlowWetAir = result.FlowDryAir + (3600 * massflowMoisture / Constants.Constants.RDamp * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0)));

            double enthalphyFlow = _context.Mcp * Twaste + 2.454111E+06 * massflowMoisture;
            result.EnthalphyFlow = enthalphyFlow;
            result.Enthalphy = enthalphyFlow / (massflowMoisture + _context.MlDry1) / 1000;
            result.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            return result;
        }
        #endregion

        #region Indoor Stream

        private IndoorOverview CalculateIndoor()
        {
            // Indoor values come from the context. The moisture mass flow is derived from Ppart1
            // with the same relation the fresh and waste streams use.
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
            result.FlowWetAir = result.FlowDryAir + 3600 * _context.Mdamp1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (result.Temperature + Constants.Constants.T0));
            double enthalphyFlow = _context.Mcp * result.Temperature + 2.454111E+06 * _context.Mdamp1;
            result.EnthalphyFlow = enthalphyFlow;
            result.Enthalphy = enthalphyFlow / (_context.Mdamp1 + _context.MlDry1) / 1000;


            double partialPressureH2O = _context.Psat1 * _context.RHroom;
            result.PartialPressureH2O = partialPressureH2O;
            // Same inversion as in the other streams, fed with Psat1 times RHroom, which is the
            // partialPressureH2O just stored.
            result.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(_context.Psat1 * _context.RHroom / 100)))) - Constants.Constants.T0;
            result.SaturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Troom + Constants.Constants.T0)));
            return result;
        }
        #endregion
    }
}
