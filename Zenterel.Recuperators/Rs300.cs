/*
 * Models one recuperator by passing a RecuperatorContext into an EstimationOfEffectiveness and
 * reading its arrays. The constructor derives _h4, evaluates the cubic EDroog on it and gives that
 * to the estimator, so _h4 has to be assigned first. Calculate builds four air-state overviews
 * (indoor, waste, outside, fresh), feeds them into the heat, effectiveness and condensation result
 * objects, and adds a summary of effectiveness, pressure drop and heat transferred. ChangeFlows
 * swaps which estimator outputs are treated as waste and which as fresh.
 */
using System;
using Zenterel.Recuperators.Context;
using Zenterel.Recuperators.Context.Result;

namespace Zenterel.Recuperators
{
	public class Rs300 : IRecuperator
	{
		private readonly RecuperatorContext _context;
		/// <summary>
		/// Ml · RatioHe · RatioMcp, set once in the constructor and used only by EDroog.
		/// </summary>
		private readonly double _h4;

		private readonly EstimationOfEffectiveness _estimationOfEffectiveness;

		internal double PotentialSensibleHeat
		{
			get
			{
				// Becomes zero when Thot equals Tcold, and SensibleFreshAir then divides by zero,
				// giving infinity or NaN rather than an exception.
				return _context.Mcp * (_context.Thot - _context.Tcold);
			}
		}

		internal double SensibleFreshAir
		{
			get
			{
				// Element 6 of the estimator's _q array divided by the potential; Calculate
				// reports it times 100.
				var sensibleFreshAir = _estimationOfEffectiveness._q[6] / PotentialSensibleHeat;

				return sensibleFreshAir;
			}
		}

		internal double EDroog
		{
			get
			{
				// Cubic in _h4 subtracted from 1: _h4 = 0 gives 1, and _h4 = 0.5 gives 1 − (0.7223
				// − 1.0909 + 1.0379) ≈ 0.3306.
				var eDroog = 1 - (5.77875 * _h4 * _h4 * _h4 + -4.36345 * _h4 * _h4 + 2.07580 * _h4);

				return eDroog;
			}
		}

		internal double Twaste
		{
			get
			{
				// With ChangeFlows set, waste reads _t4[6] and fresh reads _T2nieuw[6], otherwise
				// the reverse; RHwaste and RHfresh switch RH4 and _rh2[6] the same way.
				var twaste = _context.ChangeFlows ? _estimationOfEffectiveness._t4[6] : _estimationOfEffectiveness._T2nieuw[6];

				return twaste;
			}
		}

		internal double Tfresh
		{
			get
			{
				var tFresh = _context.ChangeFlows ? _estimationOfEffectiveness._T2nieuw[6] : _estimationOfEffectiveness._t4[6];

				return tFresh;
			}
		}

		internal double RHwaste
		{
			get
			{
				var rHwaste = _context.ChangeFlows ? _estimationOfEffectiveness.RH4 : _estimationOfEffectiveness._rh2[6];

				return rHwaste;
			}
		}

		internal double RHfresh
		{
			get
			{
				var rHfresh = _context.ChangeFlows ? _estimationOfEffectiveness._rh2[6] : _estimationOfEffectiveness.RH4;

				return rHfresh;
			}
		}

		public Rs300(RecuperatorContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException(nameof(context));
			}

			_context = context;
			// Has to precede the estimator construction, since EDroog reads _h4 and would return 1
			// while it is still 0.
			_h4 = context.Ml * context.RatioHe * context.RatioMcp;
			// Later properties read this estimator's outputs instead of recomputing them.
			_estimationOfEffectiveness = new EstimationOfEffectiveness(EDroog, context.Tcold,
				context.Thot, context.TcHot, context.Mcp,
				273.15d,
				context.MdampHot, Constants.Constants.Rlucht, Constants.Constants.RDamp, Constants.Constants.Pr,
				context.MlDryHot, 2454110.7086,
				context.MdampCold,
				context.MlDryCold);
		}

		public ICalculationResult Calculate()
		{
			// The four builders read only _context, estimator outputs and constants; their results
			// feed HeatTransferred and CondensationAndEvaporization below.
			var indoorOverview = CalculateIndoor();
			var wasteOverview = CalculateWaste();

			var outsideOverview = CalculateOutside();
			var freshOverview = CalculateFresh();

			var potentialHeatTransferred = new PotentialHeatTransferred(_context);
			var heatTransferred = new HeatTransferred(_context, indoorOverview, wasteOverview, outsideOverview, freshOverview);
			var effectiveness = new Effectiveness(EDroog, heatTransferred, potentialHeatTransferred);
			var condensationAndEvaporization = new CondensationAndEvaporization(_context, wasteOverview, freshOverview);

			// Summary values come straight from this class's properties, separate from the result
			// objects above.
			var overview = new Overview
			{
				Effectiveness = 100.0 * SensibleFreshAir,
				PressureDrop = PressureDrop,
				HeatTransferred = HeatTransferred
			};

			var result = new CalculationResult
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

			return result;
		}

		private double VolFlow
		{
			get
			{
				// RatioVolFl is evaluated at Twaste, so ChangeFlows affects the pressure drop.
				return _context.Flow * _context.RatioVisc * _context.RatioVolFl(this.Twaste) * _context.RatioHe * _context.RatioMoist;
			}
		}

		public double PressureDrop
		{
			get
			{
				var volFlow = VolFlow;
				// Volume flow is first scaled by 500/400 = 1.25; volFlow = 100 becomes 125, giving
				// 0.00034915·15625 + 0.2902·125 ≈ 5.455 + 36.275 = 41.73, and zero flow gives
				// zero.
				var pressureDrop = 0.00034915 * (volFlow * 500 / 400) * (volFlow * 500 / 400) + 0.2902 * (volFlow * 500 / 400);

				return pressureDrop;
			}
		}

		public double HeatTransferred
		{
			get
			{
				// Temperature rise of the cold stream from Tcold to the estimator's T4, times Mcp.
				return (_estimationOfEffectiveness.T4 - _context.Tcold) * _context.Mcp;
			}
		}

		private FreshOverview CalculateFresh()
		{
			var fresh = new FreshOverview
			{
				Temperature = Tfresh,
				RelativeHumidity = RHfresh,
				MassFlowDryAir = _context.MlDry3
			};

			// Rlucht scaled by T0/(T + T0): equal to Rlucht at 0 and lower at higher temperatures.
			var rofl = Constants.Constants.Rlucht * (Constants.Constants.T0 / (fresh.Temperature + Constants.Constants.T0));
			fresh.RhoDryAir = rofl;

			// Mass flow over density gives volume flow; 3600 converts a per-second rate to a
			// per-hour one.
			var ffl = 3600.0 * _context.MlDry3 / rofl;
			fresh.FlowDryAir = ffl;

			// 100·exp(17.433 − 19513.7·Tk^−1.27095) with Tk = Tfresh + T0, the power written via
			// exp and log; a non-positive Tk yields NaN.
			var p1 = 100.0 * Math.Exp(17.433 - (19513.7 * Math.Exp(-1.27095 * Math.Log(Tfresh + Constants.Constants.T0))));
			fresh.SaturationPressure = p1;

			double p2 = p1 * RHfresh;
			fresh.PartialPressureH2O = p2;

			// The denominator Pr − p2 approaches zero as the partial pressure nears Pr.
			double my3 = _context.MlDry3 * 0.6215777262180975 * p2 / (Constants.Constants.Pr - p2);
			fresh.MassflowMoisture = my3;

			fresh.FlowWetAir = ffl + 3600.0 * my3 / Constants.Constants.RDamp * (Constants.Constants.T0 / (Tfresh + Constants.Constants.T0));

			var hstroom = _context.Mcp * Tfresh + 2454110.7086 * my3;
			fresh.EnthalphyFlow = hstroom;

			// Enthalpy flow per unit of combined dry and moisture mass flow, divided by 1000.
			fresh.Enthalphy = hstroom / (my3 + _context.MlDry3) / 1000;

			// Solves the saturation formula for temperature at pressure p2; 0.78681… is 1/1.27095.
			// A p2 of 0 drives the log to −∞ and the result to −T0.
			fresh.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(p2 / 100.0)))) - Constants.Constants.T0;

			return fresh;
		}

		private OutsideOverview CalculateOutside()
		{
			// Moisture flow Mdamp3 and, further down, Psat3 come from the context rather than
			// being derived from temperature.
			var outside = new OutsideOverview
			{
				Temperature = _context.Tout,
				RelativeHumidity = _context.RHout,
				MassflowMoisture = _context.Mdamp3,
				MassFlowDryAir = _context.MlDry3
			};

			var rofl = Constants.Constants.Rlucht * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));
			outside.RhoDryAir = rofl;

			var ffl = 3600.0 * _context.MlDry3 / rofl;
			outside.FlowDryAir = ffl;

			outside.FlowWetAir = ffl + 3600.0 * _context.Mdamp3 / Constants.Constants.RDamp * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));

			var hstroom = _context.Mcp * outside.Temperature + 2454110.7086 * _context.Mdamp3;
			outside.EnthalphyFlow = hstroom;

			outside.Enthalphy = hstroom / (_context.Mdamp3 + _context.MlDry3) / 1000;

			var p = _context.Psat3 * _context.RHout;
			outside.PartialPressureH2O = p;

			outside.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(p / 100.0)))) - Constants.Constants.T0;

			outside.SaturationPressure = 100.0 * Math.Exp(17.433 - (19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Tout + Constants.Constants.T0))));

			return outside;
		}

		private WasteOverview CalculateWaste()
		{
			// Uses the indoor MlDry1 dry-air flow, with temperature and humidity from the
			// estimator.
			var waste = new WasteOverview
			{
				Temperature = Twaste,
				RelativeHumidity = RHwaste,
				MassFlowDryAir = _context.MlDry1
			};

			var p1 = 100.0 * Math.Exp(17.433 - (19513.7 * Math.Exp(-1.27095 * Math.Log(Twaste + Constants.Constants.T0))));
			waste.SaturationPressure = p1;

			var p2 = p1 * RHwaste;
			waste.PartialPressureH2O = p2;

			var my1 = _context.MlDry1 * 0.6215777262180975 * p2 / (Constants.Constants.Pr - p2);
			waste.MassflowMoisture = my1;

			var rofl = Constants.Constants.Rlucht * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));
			waste.RhoDryAir = rofl;

			var ffl = 3600.0 * _context.MlDry1 / rofl;
			waste.FlowDryAir = ffl;

			waste.FlowWetAir = ffl + 3600.0 * my1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));

			var hstroom = _context.Mcp * Twaste + 2454110.7086 * my1;
			waste.EnthalphyFlow = hstroom;

			waste.Enthalphy = hstroom / (my1 + _context.MlDry1) / 1000;

			waste.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(p2 / 100.0)))) - Constants.Constants.T0;

			return waste;
		}

		private IndoorOverview CalculateIndoor()
		{
			// Moisture flow uses context.Ppart1, whereas FlowWetAir and enthalpy below use
			// context.Mdamp1 and the partial pressure is recomputed as Psat1 · RHroom.
			var indoor = new IndoorOverview
			{
				Temperature = _context.Troom,
				RelativeHumidity = _context.RHroom,
				MassFlowDryAir = _context.MlDry1,
				MassflowMoisture = _context.MlDry1 * 0.6215777262180975 * _context.Ppart1 / (Constants.Constants.Pr - _context.Ppart1)
			};

			var rofl = Constants.Constants.Rlucht * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));
			indoor.RhoDryAir = rofl;

			var ffl = 3600.0 * _context.MlDry1 / rofl;
			indoor.FlowDryAir = ffl;

			indoor.FlowWetAir = ffl + 3600.0 * _context.Mdamp1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));

			var hstroom = _context.Mcp * indoor.Temperature + 2454110.7086 * _context.Mdamp1;
			indoor.EnthalphyFlow = hstroom;

			indoor.Enthalphy = hstroom / (_context.Mdamp1 + _context.MlDry1) / 1000;

			var p = _context.Psat1 * _context.RHroom;
			indoor.PartialPressureH2O = p;

			indoor.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(_context.Psat1 * _context.RHroom / 100.0)))) - Constants.Constants.T0;

			indoor.SaturationPressure = 100.0 * Math.Exp(17.433 - (19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Troom + Constants.Constants.T0))));

			return indoor;
		}
	}
}
