/*
 * Produces the same four-stream result as Re160 for another recuperator, driven by a
 * RecuperatorContext. Its dry effectiveness EDroog is a quadratic in a corrected volume flow,
 * which in turn depends on Rs160's waste temperature. EDroog seeds an EstimationOfEffectiveness
 * built in the constructor. Waste and fresh streams read element 6 of that estimation's
 * temperature and humidity arrays, swapped by ChangeFlows. Calculate builds the stream overviews,
 * the aggregates and an Overview whose three figures throw InvalidDataException when Flow exceeds
 * 500 times Height.
 */
using System;
using System.IO;
using Zenterel.Recuperators.Context;
using Zenterel.Recuperators.Context.Result;

namespace Zenterel.Recuperators
{
    public class Rs220 : IRecuperator
    {
        private readonly RecuperatorContext _context;
        /// <summary>
        /// Built once in the constructor. The arrays _q, _t4, _T2nieuw and _rh2 are read at index
        /// 6, along with the scalars T4 and RH4.
        /// </summary>
        private readonly EstimationOfEffectiveness _estimationOfEffectiveness;

        internal double PotentialSensibleHeat
        {
            // Zero when Thot equals Tcold, which makes SensibleFreshAir divide by zero.
            get { return _context.Mcp*(_context.Thot - _context.Tcold); }
        }

        internal double SensibleFreshAir
        {
            get 
            {
                // Estimation heat over potential heat; e.g. 800 / 1000 gives 0.8, which
                // CalculateEffectiveness shows as 80. A zero potential gives infinity or NaN
                // instead of an exception.
                double queTeo220 = _estimationOfEffectiveness._q[6];

                return queTeo220/PotentialSensibleHeat;
            }
        }

        internal double EDroog
        {
            get
            {
                // Takes its temperature from Rs160, not this class's Twaste. The constructor calls
                // EDroog before _estimationOfEffectiveness exists, and Twaste reads that field.
                var rs160 = new Rs160(_context);
                double tWaste = rs160.Twaste;

                double volFlow = VolFlow(tWaste);

                // A percentage quadratic divided by 100. For volFlow 50: 4.437 - 22.7621 + 100 =
                // 81.6749, giving 0.816749.
                double e1Droog = (0.0017748*volFlow*volFlow - 0.455242*volFlow + 100.0)/100.0;

                return e1Droog;
            }
        }

        internal double Twaste
        {
            // ChangeFlows swaps the roles: waste reads _t4[6] when set and _T2nieuw[6] otherwise,
            // and Tfresh takes the other one.
            get { return _context.ChangeFlows ? _estimationOfEffectiveness._t4[6] : _estimationOfEffectiveness._T2nieuw[6]; }
        }

        internal double Tfresh
        {
            get { return _context.ChangeFlows ? _estimationOfEffectiveness._T2nieuw[6] : _estimationOfEffectiveness._t4[6]; }
        }

        internal double RHwaste
        {
            // RHwaste and RHfresh exchange RH4 and _rh2[6], mirroring the temperature swap.
            get { return _context.ChangeFlows ? _estimationOfEffectiveness.RH4 : _estimationOfEffectiveness._rh2[6]; }
        }

        internal double RHfresh
        {
            get { return _context.ChangeFlows ? _estimationOfEffectiveness._rh2[6] : _estimationOfEffectiveness.RH4; }
        }

        public Rs220(RecuperatorContext context)
        {
            if (context == null) throw new ArgumentNullException("context");

            // Must be assigned before the next statement, because EDroog reads _context while it
            // computes the estimation's first argument.
            _context = context;

            _estimationOfEffectiveness = new EstimationOfEffectiveness(EDroog,
                context.Tcold,
                context.Thot,
                context.TcHot,
                context.Mcp,
                Constants.Constants.T0,
                context.MdampHot,
                Constants.Constants.Rlucht,
                Constants.Constants.RDamp,
                Constants.Constants.Pr,
                context.MlDryHot,
                Constants.Constants.Hc,
                context.MdampCold,
                context.MlDryCold
                );
        }

        public ICalculationResult Calculate()
        {
            IndoorOverview indoor = CalculateIndoor();
            WasteOverview waste = CalculateWaste();
            OutsideOverview outside = CalculateOutside();
            FreshOverview fresh = CalculateFresh();

            var potentialHeatTransferred = new PotentialHeatTransferred(_context);

            var heatTransferred = new HeatTransferred(_context, indoor, waste, outside, fresh);

            // EDroog is recomputed here, with a new Rs160, rather than reusing the constructor's
            // value.
            var effectiveness = new Effectiveness(EDroog, heatTransferred, potentialHeatTransferred);

            var condensationAndEvaporation = new CondensationAndEvaporization(_context, waste, fresh);

            // Initializers run in order, so CalculateEffectiveness throws first, after all the
            // overviews and aggregates above have been built.
            var overview = new Overview
            {
                Effectiveness = CalculateEffectiveness(),
                PressureDrop = CalculatePressureDrop(),
                HeatTransferred = CalculateHeatTransfered()
            };

            var result = new CalculationResult
            {
                Effectiveness = effectiveness,
                PotentialHeatTransferred = potentialHeatTransferred,
                HeatTransferred = heatTransferred,
                CondensationAndEvaporization = condensationAndEvaporation,
                Overview = overview,
                Indoor = indoor,
                Waste = waste,
                Outside = outside,
                Fresh = fresh
            };

            return result;
        }

        private double CalculateHeatTransfered()
        {
            // The flow limit is 500 times height: 0.5 allows 250 and 0.25 allows 125.
            if (_context.Flow > (500.0 * _context.Height))
                throw new InvalidDataException("Choose other flow or height (max 0,5 [m])");

            return HeatTransferred;
        }

        private double CalculatePressureDrop()
        {
            if (_context.Flow > (500.0 * _context.Height))
                throw new InvalidDataException("Choose other flow or height (max 0,5 [m])");

            return PressureDrop;
        }

        private double CalculateEffectiveness()
        {
            if (_context.Flow > (500.0*_context.Height))
                throw new InvalidDataException("Choose other flow or height (max 0,5 [m])");

            return 100.0*SensibleFreshAir;
        }

        private double VolFlow(double tWaste)
        {
            // Flow times the context's viscosity, volume, RatioHe and moisture ratios, then a
            // fixed scale factor. The caller passes in the temperature used by RatioVolFl.
            return (_context.Flow*_context.RatioVisc*_context.RatioVolFl(tWaste)*_context.RatioHe*_context.RatioMoist*0.20918367346938777);
        }

        public double PressureDrop
        {
            get
            {
                // Uses Rs160's Twaste, as EDroog does, so both see the same corrected flow.
                var rs160 = new Rs160(_context);
                double tWaste = rs160.Twaste;

                double volFlow = VolFlow(tWaste);

                // One fit for every height. For volFlow 10: 2.175 + 36.0971 = 38.2721.
                double dP = (0.02175 * volFlow * volFlow) + 3.60971 * volFlow;

                return dP;
            }
        }

        public double HeatTransferred
        {
            // Reads the estimation's T4 property, not the _t4[6] element used by Twaste and
            // Tfresh, and ignores ChangeFlows.
            get { return (_estimationOfEffectiveness.T4 - _context.Tcold) * _context.Mcp; }
        }

        private FreshOverview CalculateFresh()
        {
            var fresh = new FreshOverview
            {
                Temperature = Tfresh,
                RelativeHumidity = RHfresh,
                MassFlowDryAir = _context.MlDry3,
            };

            // Rlucht scaled by T0/(T+T0); the dry volume flow below divides by this.
            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (fresh.Temperature + Constants.Constants.T0));
            fresh.RhoDryAir = rhoDryAir;

            var flowDryAir = 3600.0 * _context.MlDry3 / rhoDryAir;
            fresh.FlowDryAir = flowDryAir;

            // The saturation fit in absolute temperature, written with Exp and Log; it requires
            // T+T0 > 0.
            double psatTf1 = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Tfresh + Constants.Constants.T0)));
            fresh.SaturationPressure = psatTf1;

            double ppartTf1 = psatTf1 * RHfresh;
            fresh.PartialPressureH2O = ppartTf1;

            // Humidity term p/(Pr - p): it rises steeply as p approaches Pr and divides by zero at
            // p = Pr.
            double mdampTf1 = _context.MlDry3 * 0.6215777262180975 * ppartTf1 / (Constants.Constants.Pr - ppartTf1);
            fresh.MassflowMoisture = mdampTf1;

            fresh.FlowWetAir = flowDryAir + 3600.0 * mdampTf1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (Tfresh + Constants.Constants.T0));

            double tFreshEnthalpy = _context.Mcp * Tfresh + Constants.Constants.Hc * mdampTf1;

            fresh.EnthalphyFlow = tFreshEnthalpy;

            // Divides by this stream's own moisture and dry-air flow, then by 1000 for kJ per kg.
            fresh.Enthalphy = tFreshEnthalpy / (mdampTf1 + _context.MlDry3) / 1000.0;

            // Solves the saturation fit backwards for the temperature matching ppartTf1. With zero
            // humidity it yields -T0.
            fresh.StartCondensation = Math.Exp(1.0 / 1.27095 * Math.Log(19513.7 / (17.433 - Math.Log(ppartTf1 / 100.0)))) - Constants.Constants.T0;

            return fresh;
        }

        private OutsideOverview CalculateOutside()
        {
            // Every input comes from the context; the estimation is not consulted.
            var outside = new OutsideOverview
            {
                Temperature = _context.Tout,
                RelativeHumidity = _context.RHout,
                MassflowMoisture = _context.Mdamp3,
                MassFlowDryAir = _context.MlDry3,
            };

            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));
            outside.RhoDryAir = rhoDryAir;

            var flowDryAir = 3600.0 * _context.MlDry3 / rhoDryAir;
            outside.FlowDryAir = flowDryAir;

            outside.FlowWetAir = flowDryAir + 3600.0 * _context.Mdamp3 / Constants.Constants.RDamp * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));

            double tOutsideEnthalpy = _context.Mcp * outside.Temperature + Constants.Constants.Hc * _context.Mdamp3;

            outside.EnthalphyFlow = tOutsideEnthalpy;

            outside.Enthalphy = tOutsideEnthalpy / (_context.Mdamp3 + _context.MlDry3) / 1000.0;

            // Based on the context's Psat3, not on the SaturationPressure fitted from Tout below.
            double partialPressureH20Outside = _context.Psat3 * _context.RHout;
            outside.PartialPressureH2O = partialPressureH20Outside;

            outside.StartCondensation = Math.Exp(1.0 / 1.27095 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH20Outside / 100.0)))) - Constants.Constants.T0;

            outside.SaturationPressure = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Tout + Constants.Constants.T0)));

            return outside;
        }

        private WasteOverview CalculateWaste()
        {
            var waste = new WasteOverview
            {
                Temperature = Twaste,
                RelativeHumidity = RHwaste,
                MassFlowDryAir = _context.MlDry1,
            };

            double psatTe1 = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Twaste + Constants.Constants.T0)));
            waste.SaturationPressure = psatTe1;

            double ppartTe1 = psatTe1 * RHwaste;
            waste.PartialPressureH2O = ppartTe1;

            // Here waste moisture follows ppartTe1, so it tracks the waste temperature and
            // humidity rather than the indoor Ppart1.
            double mdampTe1 = _context.MlDry1 * 0.6215777262180975 * ppartTe1 / (Constants.Constants.Pr - ppartTe1);
            waste.MassflowMoisture = mdampTe1;

            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));
            waste.RhoDryAir = rhoDryAir;

            var flowDryAir = 3600.0 * _context.MlDry1 / rhoDryAir;
            waste.FlowDryAir = flowDryAir;

            waste.FlowWetAir = flowDryAir + 3600.0 * mdampTe1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));

            double tWasteEnthalpy = _context.Mcp * Twaste + Constants.Constants.Hc * mdampTe1;

            waste.EnthalphyFlow = tWasteEnthalpy;

            waste.Enthalphy = tWasteEnthalpy / (mdampTe1 + _context.MlDry1) / 1000.0;

            waste.StartCondensation = Math.Exp(1.0 / 1.27095 * Math.Log(19513.7 / (17.433 - Math.Log(ppartTe1 / 100.0)))) - Constants.Constants.T0;

            return waste;
        }

        private IndoorOverview CalculateIndoor()
        {
            // Moisture from Ppart1. FlowWetAir and the enthalpy below use the context's Mdamp1
            // instead.
            var indoor = new IndoorOverview
            {
                Temperature = _context.Troom,
                RelativeHumidity = _context.RHroom,
                MassFlowDryAir = _context.MlDry1,
                MassflowMoisture = _context.MlDry1*0.6215777262180975*_context.Ppart1/(Constants.Constants.Pr - _context.Ppart1)
            };

            double rhoDryAir = Constants.Constants.Rlucht*(Constants.Constants.T0/(indoor.Temperature + Constants.Constants.T0));
            indoor.RhoDryAir = rhoDryAir;

            var flowDryAir = 3600.0*_context.MlDry1/rhoDryAir;
            indoor.FlowDryAir = flowDryAir;

            indoor.FlowWetAir = flowDryAir + 3600.0*_context.Mdamp1/Constants.Constants.RDamp*(Constants.Constants.T0/(indoor.Temperature + Constants.Constants.T0));

            double enthalpyFlowWetAirIndoor = _context.Mcp*indoor.Temperature + Constants.Constants.Hc*_context.Mdamp1;
            
            indoor.EnthalphyFlow = enthalpyFlowWetAirIndoor;

            indoor.Enthalphy = enthalpyFlowWetAirIndoor/(_context.Mdamp1 + _context.MlDry1)/1000.0;

            double partialPressureH20Wet1 = _context.Psat1*_context.RHroom;
            indoor.PartialPressureH2O = partialPressureH20Wet1;

            // Dew-type inversion on Psat1*RHroom; an RHroom of 0 gives -T0.
            indoor.StartCondensation = Math.Exp(1.0/1.27095*Math.Log(19513.7/(17.433 - Math.Log(_context.Psat1*_context.RHroom/100.0))))-Constants.Constants.T0;

            indoor.SaturationPressure = 100.0*Math.Exp(17.433 - 19513.7*Math.Exp(-1.27095*Math.Log(_context.Troom + Constants.Constants.T0)));

            return indoor;
        }
    }
}
