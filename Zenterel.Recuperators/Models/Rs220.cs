/*
 * Models one recuperator type. The constructor rejects a null context or a flow above 500, then
 * runs an EstimationOfEffectiveness seeded with the dry efficiency EDroog and the context's hot
 * and cold stream values. Waste and fresh temperatures and humidities are read from element 6 of
 * that estimation's arrays, and ChangeFlows decides which array feeds which stream. Calculate
 * builds indoor, waste, outside and fresh air-state overviews from those values and the context,
 * then hands them to the heat, effectiveness and condensation result objects. Volume flow for the
 * efficiency and pressure-drop fits is taken at the waste temperature of an Rs160 built on the
 * same context.
 */
using System;
using System.IO;
using Zenterel.Recuperators.Context;
using Zenterel.Recuperators.Context.Result;

namespace Zenterel.Recuperators.Models
{
    public class Rs220 : IRecuperator
    {
        /// <summary>
        /// Shared inputs for every property and calculation; must be assigned before EDroog is
        /// read, since EDroog builds an Rs160 from it.
        /// </summary>
        private readonly RecuperatorContext _context;
        /// <summary>
        /// Holds the estimation result arrays; created once in the constructor and read afterwards
        /// by the temperature, humidity and heat properties.
        /// </summary>
        private readonly EstimationOfEffectiveness _estimationOfEffectiveness;

        /// <summary>
        /// Heat the full hot-to-cold temperature difference could carry, Mcp times (Thot − Tcold);
        /// zero when both temperatures are equal.
        /// </summary>
        internal double PotentialSensibleHeat => _context.Mcp * (_context.Thot - _context.Tcold);

        /// <summary>
        /// Fraction of the potential sensible heat reached by element 6 of _q; with Thot equal to
        /// Tcold the denominator is zero and the double result becomes infinite or NaN.
        /// </summary>
        internal double SensibleFreshAir => _estimationOfEffectiveness._q[6] / PotentialSensibleHeat;

        /// <summary>
        /// Quadratic fit in the volume flow, divided by 100; e.g. a volume flow of 100 gives
        /// (17.748 − 45.5242 + 100) / 100 = 0.722238. Each read builds a new Rs160, so both the
        /// constructor and Calculate pay that cost.
        /// </summary>
        internal double EDroog
        {
            get
            {
                var rs160 = new Rs160(_context);

                var twaste = rs160.Twaste;

                var volFlow = VolFlow(twaste);

                var result = (0.0017748 * Math.Pow(volFlow, 2) - 0.455242 * volFlow + 100) / 100;

                return result;
            }
        }

        /// <summary>
        /// With ChangeFlows false the waste stream takes _T2nieuw[6] and the fresh stream _t4[6];
        /// setting ChangeFlows swaps them. Tfresh mirrors this, so the two always read opposite
        /// arrays.
        /// </summary>
        internal double Twaste
        {
            get
            {
                if (!_context.ChangeFlows)
                {
                    return _estimationOfEffectiveness._T2nieuw[6];
                }
                return _estimationOfEffectiveness._t4[6];
            }
        }

        internal double Tfresh
        {
            get
            {
                if (!_context.ChangeFlows)
                {
                    return _estimationOfEffectiveness._t4[6];
                }
                return _estimationOfEffectiveness._T2nieuw[6];
            }
        }


        /// <summary>
        /// Humidity follows the same swap as the temperatures: without ChangeFlows the waste stream
        /// uses _rh2[6] and the fresh stream RH4.
        /// </summary>
        internal double RHwaste
        {
            get
            {
                if (!_context.ChangeFlows)
                {
                    return _estimationOfEffectiveness._rh2[6];
                }
                return _estimationOfEffectiveness.RH4;
            }
        }

        internal double RHfresh
        {
            get
            {
                if (!_context.ChangeFlows)
                {
                    return _estimationOfEffectiveness.RH4;
                }
                return _estimationOfEffectiveness._rh2[6];
            }
        }

        /// <summary>
        /// Validates before any work: a null context throws ArgumentNullException and a Flow above
        /// 500 throws InvalidDataException, so no instance exists for such input.
        /// </summary>
        public Rs220(RecuperatorContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (context.Flow > 500)
            {
                 throw new InvalidDataException("Please choose a lower flow!");
            }

            const double inlet = Constants.Constants.Pr;

            // Must precede the estimation below, because passing EDroog evaluates VolFlow and
            // Rs160 against _context.
            _context = context;

            // Runs the effectiveness estimation once; the argument order must match the
            // EstimationOfEffectiveness parameter order.
            _estimationOfEffectiveness =
                new EstimationOfEffectiveness(
                    EDroog,
                    context.Tcold,
                    context.Thot,
                    context.TcHot,
                    context.Mcp,
                    Constants.Constants.T0,
                    context.MdampHot,
                    Constants.Constants.Rlucht,
                    Constants.Constants.RDamp,
                    inlet,
                    context.MlDryHot,
                    Constants.Constants.Hc,
                    context.MdampCold,
                    context.MlDryCold);
        }

        /// <summary>
        /// Stream overviews come first because HeatTransferred and CondensationAndEvaporization
        /// take them as inputs. The Overview values are checked against Flow ≤ 500 × Height, so an
        /// out-of-range height throws here after the other objects were built, and nothing is
        /// returned.
        /// </summary>
        public ICalculationResult Calculate()
        {
            var indoor = CalculateIndoor();
            var waste = CalculateWaste();
            var outside = CalculateOutside();
            var fresh = CalculateFresh();

            var potentialHeatTransferred = new PotentialHeatTransferred(_context);

            var heatTransferred = new HeatTransferred(_context, indoor, waste, outside, fresh);

            var effectiveness = new Effectiveness(EDroog, heatTransferred, potentialHeatTransferred);

            var condensationAndEvaporization = new CondensationAndEvaporization(_context, waste, fresh);

            var overview = new Overview
            {
                Effectiveness = CalculateEffectiveness(),
                PressureDrop = CalculatePressureDrop(),
                HeatTransferred = CalculateHeatTransfered()
            };

            return new CalculationResult
            {
                Effectiveness = effectiveness,
                PotentialHeatTransferred = potentialHeatTransferred,
                HeatTransferred = heatTransferred,
                CondensationAndEvaporization = condensationAndEvaporization,
                Overview = overview,
                Indoor = indoor,
                Waste = waste,
                Outside = outside,
                Fresh = fresh
            };
        }

        /// <summary>
        /// The three Calculate* guards share one rule: Flow must not exceed 500 × Height. With
        /// Height 0.5 the limit is 250, so a Flow of 300 passes the constructor but throws here.
        /// </summary>
        private double CalculateHeatTransfered()
        {
            if (_context.Flow <= 500 * _context.Height)
            {
                 return HeatTransferred; 
            }
            throw new InvalidDataException("Choose other flow or height (max 0,5 [m])");
        }

        private double CalculatePressureDrop()
        {
            if (_context.Flow <= 500 * _context.Height)
            {
                return PressureDrop;
            }
            throw new InvalidDataException("Choose other flow or height (max 0,5 [m])");
        }

        private double CalculateEffectiveness()
        {
            if (_context.Flow <= 500*_context.Height)
            {
                // Turns the fraction into a percentage, e.g. 0.72 becomes 72.
                return 100*SensibleFreshAir;
            }
            throw new InvalidDataException("Choose other flow or height (max 0,5 [m])");
        }

        /// <summary>
        /// Scales the nominal flow by the context's correction ratios, with the volume ratio
        /// evaluated at the given waste temperature, and by a fixed factor.
        /// </summary>
        private double VolFlow(double tWaste)
        {
            return _context.Flow*_context.RatioVisc*_context.RatioVolFl(tWaste)*_context.RatioHe*_context.RatioMoist*0.20918367346938777;
        }

        /// <summary>
        /// Quadratic fit in the volume flow at Rs160's waste temperature; e.g. a volume flow of 100
        /// gives 0.02175 × 10000 + 3.60971 × 100 = 578.471.
        /// </summary>
        public double PressureDrop
        {
            get
            {
                var rs160 = new Rs160(_context);
                
                var twaste = rs160.Twaste;

                var volFlow = VolFlow(twaste);

                var result = 0.02175 * Math.Pow(volFlow, 2) + 3.60971 * (volFlow);

                return result;
            }
        }

        /// <summary>
        /// Heat taken up by the cold stream from Tcold to the estimation's T4, times Mcp; e.g. T4
        /// 15, Tcold 5 and Mcp 100 give 1000.
        /// </summary>
        public double HeatTransferred => (_estimationOfEffectiveness.T4 - _context.Tcold) * _context.Mcp;

        /// <summary>
        /// Fresh-stream state: moisture is derived from saturation pressure and RHfresh rather than
        /// read from the context, on the outside dry-air flow MlDry3.
        /// </summary>
        private FreshOverview CalculateFresh()
        {
            var fresh = new FreshOverview
            {
                Temperature = Tfresh,
                RelativeHumidity = RHfresh,
                MassFlowDryAir = _context.MlDry3
            };
            {
                // Scales Rlucht by T0 / (T + T0), so density falls as temperature rises.
                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (fresh.Temperature + Constants.Constants.T0));

                fresh.RhoDryAir = rhoDryAir;

                // Dry-air mass flow divided by density gives a volume flow, then multiplied by
                // 3600.
                var flowDryAir = 3600 * _context.MlDry3 / rhoDryAir;

                fresh.FlowDryAir = flowDryAir;

                // Saturation pressure as an exponential fit in absolute temperature Tfresh + T0,
                // multiplied by 100; StartCondensation below inverts it.
                var saturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Tfresh + Constants.Constants.T0)));

                fresh.SaturationPressure = saturationPressure;

                var partialPressureH2O = saturationPressure * RHfresh;

                fresh.PartialPressureH2O = partialPressureH2O;

                // Moisture mass follows from the vapour partial pressure over the remaining
                // pressure Pr − p; as p nears Pr the denominator nears zero and the value grows
                // without bound.
                var massflowMoisture = _context.MlDry3 * 0.6215777262180975 * partialPressureH2O / (Constants.Constants.Pr - partialPressureH2O);

                fresh.MassflowMoisture = massflowMoisture;

                // Wet-air flow adds the moisture's volume, using RDamp and the same temperature
                // scaling as for dry air.
                fresh.FlowWetAir = flowDryAir + 3600 * massflowMoisture / Constants.Constants.RDamp * (Constants.Constants.T0 / (Tfresh + Constants.Constants.T0));

                var enthalphyFlow = _context.Mcp * Tfresh + Constants.Constants.Hc * massflowMoisture;

                fresh.EnthalphyFlow = enthalphyFlow;

                // Specific enthalpy: enthalpy flow divided by total moisture plus dry mass flow,
                // and by 1000.
                fresh.Enthalphy = enthalphyFlow / (massflowMoisture + _context.MlDry3) / 1000;

                // 0.7868… equals 1 / 1.27095, so this solves the saturation fit for the
                // temperature at which the current partial pressure saturates; a partial pressure
                // of zero makes the logs run to infinity and yields −T0.
                fresh.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            };

            return fresh;
        }

        /// <summary>
        /// Outside-stream state takes temperature, humidity and moisture mass straight from the
        /// context (Tout, RHout, Mdamp3), and partial pressure from Psat3 × RHout.
        /// </summary>
        private OutsideOverview CalculateOutside()
        {
            var outside = new OutsideOverview
            {
                Temperature = _context.Tout,
                RelativeHumidity = _context.RHout,
                MassflowMoisture = _context.Mdamp3,
                MassFlowDryAir = _context.MlDry3
            };
            {
                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));

                outside.RhoDryAir = rhoDryAir;

                outside.FlowDryAir = 3600 * _context.MlDry3 / rhoDryAir;

                outside.FlowWetAir = outside.FlowDryAir + 3600 * _context.Mdamp3 / Constants.Constants.RDamp * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));

                var enthalphyFlow = _context.Mcp * outside.Temperature + Constants.Constants.Hc * _context.Mdamp3;

                outside.EnthalphyFlow = enthalphyFlow;

                outside.Enthalphy = enthalphyFlow / (_context.Mdamp3 + _context.MlDry3) / 1000;

                var partialPressureH2O = _context.Psat3 * _context.RHout;

                outside.PartialPressureH2O = partialPressureH2O;

                outside.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;

                // Computed from Tout with the same fit as the other streams, not taken from Psat3.
                outside.SaturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Tout + Constants.Constants.T0)));
            };

            return outside;
        }

        /// <summary>
        /// Waste-stream state mirrors CalculateFresh but with Twaste, RHwaste and the indoor
        /// dry-air flow MlDry1.
        /// </summary>
        private WasteOverview CalculateWaste()
        {
            var waste = new WasteOverview
            {
                Temperature = Twaste,
                RelativeHumidity = RHwaste,
                MassFlowDryAir = _context.MlDry1
            };
            {
                // Each Twaste and RHwaste read goes back to the estimation arrays, so these values
                // track ChangeFlows.
                var saturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Twaste + Constants.Constants.T0)));

                waste.SaturationPressure = saturationPressure;

                var partialPressureH2O = saturationPressure * RHwaste;

                waste.PartialPressureH2O = partialPressureH2O;

                var massflowMoisture = _context.MlDry1 * 0.6215777262180975 * partialPressureH2O / (Constants.Constants.Pr - partialPressureH2O);

                waste.MassflowMoisture = massflowMoisture;

                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));

                waste.RhoDryAir = rhoDryAir;

                waste.FlowDryAir = 3600 * _context.MlDry1 / rhoDryAir;

                waste.FlowWetAir = waste.FlowDryAir + 3600 * massflowMoisture / Constants.Constants.RDamp * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));

                var enthalphyFlow = _context.Mcp * Twaste + Constants.Constants.Hc * massflowMoisture;

                waste.EnthalphyFlow = enthalphyFlow;

                waste.Enthalphy = enthalphyFlow / (massflowMoisture + _context.MlDry1) / 1000;

                waste.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            };

            return waste;
        }

        /// <summary>
        /// Indoor-stream state from room conditions; the stored MassflowMoisture is derived from
        /// Ppart1, while wet-air flow and enthalpy below use the context's Mdamp1.
        /// </summary>
        private IndoorOverview CalculateIndoor()
        {
            var indoor = new IndoorOverview
            {
                Temperature = _context.Troom,
                RelativeHumidity = _context.RHroom,
                MassFlowDryAir = _context.MlDry1,
                MassflowMoisture = _context.MlDry1 * 0.6215777262180975 * _context.Ppart1 / (Constants.Constants.Pr - _context.Ppart1)
            };
            {
                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));

                indoor.RhoDryAir = rhoDryAir;

                indoor.FlowDryAir = 3600 * _context.MlDry1 / rhoDryAir;

                indoor.FlowWetAir = indoor.FlowDryAir + 3600 * _context.Mdamp1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));

                var enthalphyFlow = _context.Mcp * indoor.Temperature + Constants.Constants.Hc * _context.Mdamp1;

                indoor.EnthalphyFlow = enthalphyFlow;

                indoor.Enthalphy = enthalphyFlow / (_context.Mdamp1 + _context.MlDry1) / 1000;

                var partialPressureH2O = _context.Psat1 * _context.RHroom;

                indoor.PartialPressureH2O = partialPressureH2O;

                // Same saturation inversion as the other streams, here applied to Psat1 × RHroom.
                indoor.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(_context.Psat1 * _context.RHroom / 100)))) - Constants.Constants.T0;

                indoor.SaturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Troom + Constants.Constants.T0)));
            }

            return indoor;
        }
    }
}
