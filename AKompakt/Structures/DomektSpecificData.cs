/*
 * Computes rating and compliance figures for an air-handling unit from the selection and operating
 * data in the ObrobexAhu passed in, and exposes them as read-only properties named for JSON. The
 * main constructor first adds extra supply-side and exhaust-side pressure drops (coils, duct
 * changeover, silencers, rotor) into local totals. It then works out, for winter and summer
 * separately, internal and component pressure drops, fan efficiencies, SFP-int values, their
 * limits and pass flags. Next it solves for the flow at which the fan curve leaves 100 Pa after
 * losses, and runs VentilatorData and HeatExchangerData at that flow and at 70% of it to get Spi,
 * Sec, Aec and Ahs. It also writes SupplyInternalPd and ExhaustInternalPd back into the ahu's
 * WinterVd/SummerVd records, so the caller's object changes.
 */
using System;
using AKompakt.Classes;
using AKompakt.Enums;

using Newtonsoft.Json;

namespace AKompakt.Structures
{
    /// <summary>
    /// Passes the same ahu to the EuroData constructor first. Most properties below are set only
    /// inside the main constructor, so later code can treat them as fixed once it returns.
    /// </summary>
    public class DomektSpecificData : EuroData
    {
		#region Properties

		/// <summary>
		/// Three entries, one per column of the sfpReferPressDiff, sfpAdditionalParameters and
		/// additionalPressDrop tables in the constructor. Each is computed from Spi before Spi is
		/// scaled by 1000.
		/// </summary>
		[JsonProperty("SEC")]
		public double[] Sec { get; private set; }

		[JsonProperty("DomektHRSType")]
		public DomektHrsType DomektHrsType { get; private set; }

		[JsonProperty("ThermalEfficiency")]
		public double ThermalEfficiency { get; private set; }

		[JsonProperty("MaxFlowRate")]
		public double MaxFlowRate { get; private set; }

		[JsonProperty("MaxFlowRateisLipduko")]
		public double MaxFlowRateisLipduko { get; private set; }

		/// <summary>
		/// Supply fan usable power from the VentilatorData run at MaxFlowRate, plus a fixed 3.0.
		/// </summary>
		[JsonProperty("PowerMaxFlowRate")]
		public double PowerMaxFlowRate { get; private set; }

		[JsonProperty("CasingLwa")]
		public double CasingLwa { get; private set; }

		/// <summary>
		/// Set to 0.7 × MaxFlowRate / 3600. For example, MaxFlowRate 500 gives about 0.0972. The
		/// VentilatorData and HeatExchangerData reference runs multiply it back by 3600.
		/// </summary>
		[JsonProperty("ReferFlowRate")]
		public double ReferFlowRate { get; private set; }

		[JsonProperty("ReferPressDiff")]
		public double ReferPressDiff { get; private set; }

		/// <summary>
		/// Holds the Spi value multiplied by 1000. Sec and Aec are computed from the value before
		/// that scaling.
		/// </summary>
		[JsonProperty("SPI")]
		public double Spi { get; private set; }

		/// <summary>
		/// Spi-like figure at the actual operating point (winter if used, else summer), with none
		/// of the 0.001 or ×1000 scaling applied to Spi.
		/// </summary>
		[JsonProperty("SPIchart")]
		public double SpiChart { get; private set; }

		/// <summary>
		/// Either 0.65 (controller C5 or C6) or 0.85 (all other controllers). ControlTypology is
		/// derived from this value.
		/// </summary>
		[JsonProperty("ControlFactor")]
		public double ControlFactor { get; private set; }

		[JsonProperty("ControlTypology")]
		public ControlTypology ControlTypology { get; private set; }

		/// <summary>
		/// Assigned only for Otk units and stays null for all other types.
		/// </summary>
		[JsonProperty("UnidirectGrillInstruct")]
		public string UnidirectGrillInstruct { get; private set; }

		/// <summary>
		/// Three entries, each (12526.8 × ControlFactor² × unscaled Spi + additionalPressDrop[x]) ×
		/// 100.
		/// </summary>
		[JsonProperty("AEC")]
		public double[] Aec { get; private set; }

		/// <summary>
		/// Holds the same term that Sec subtracts from its Spi part, computed from
		/// ThermalEfficiency and ControlFactor.
		/// </summary>
		[JsonProperty("AHS")]
		public double[] Ahs { get; private set; }

		/// <summary>
		/// Computed as heat-exchanger drop + internal drop + filter drop on that side, for the
		/// season and side in the name. The exhaust values stay 0 for Otk units.
		/// </summary>
		[JsonProperty("VentComponentPdWinterSupply")]
		public double VentComponentPdWinterSupply { get; private set; }

		[JsonProperty("VentComponentPdWinterExhaust")]
		public double VentComponentPdWinterExhaust { get; private set; }

		[JsonProperty("VentComponentPdSummerSupply")]
		public double VentComponentPdSummerSupply { get; private set; }

		[JsonProperty("VentComponentPdSummerExhaust")]
		public double VentComponentPdSummerExhaust { get; private set; }

		/// <summary>
		/// Sum of the two motor electric powers when either is non-zero. Otherwise it is 0.001 ×
		/// the sum of the two fan usable powers.
		/// </summary>
		[JsonProperty("EffectElPowerInputWinter")]
		public double EffectElPowerInputWinter { get; private set; }

		[JsonProperty("EffectElPowerInputSummer")]
		public double EffectElPowerInputSummer { get; private set; }

		/// <summary>
		/// Otk units only. This is round((0.062·ln(flow/3600 × AhuSfpV/1000) + 0.42) × 100), with
		/// halves rounded away from zero.
		/// </summary>
		[JsonProperty("MinimumFanEfficiencyWinter2018")]
		public double MinimumFanEfficiencyWinter2018 { get; private set; }

		[JsonProperty("MinimumFanEfficiencySummer2018")]
		public double MinimumFanEfficiencySummer2018 { get; private set; }

		/// <summary>
		/// Set to 68 for Rhp units and 73 for other non-Otk units. It is never set for Otk.
		/// </summary>
		[JsonProperty("MinimumFanEfficiencyHRSWinter2018")]
		public double MinimumFanEfficiencyHRSWinter2018 { get; private set; }

		[JsonProperty("MinimumFanEfficiencyHRSSummer2018")]
		public double MinimumFanEfficiencyHRSSummer2018 { get; private set; }

		/// <summary>
		/// Equals 100 × Σ(component drop / fan efficiency in percent). It covers the supply side
		/// only for Otk units and both sides otherwise.
		/// </summary>
		[JsonProperty("SfPintWinter")]
		public double SfPintWinter { get; private set; }

		[JsonProperty("SfPintSummer")]
		public double SfPintSummer { get; private set; }

		/// <summary>
		/// For Otk units these limits are fixed at 250 (2016) and 230 (2018). Otherwise they depend
		/// on average flow, balanced efficiency and filter class.
		/// </summary>
		[JsonProperty("SfPintlimitWinter2016")]
		public double SfPintlimitWinter2016 { get; private set; }

		[JsonProperty("SfPintlimitWinter2018")]
		public double SfPintlimitWinter2018 { get; private set; }

		[JsonProperty("SfPintlimitSummer2018")]
		public double SfPintlimitSummer2018 { get; private set; }

		/// <summary>
		/// Each flag is true only when the SFP-int value is below its limit and a second condition
		/// also holds. For Otk that condition is a fan efficiency threshold; for other units it is
		/// a balanced heat-exchanger efficiency threshold.
		/// </summary>
		[JsonProperty("ComplainsWinter2016")]
		public bool ComplainsWinter2016 { get; private set; }

		[JsonProperty("ComplainsWinter2018")]
		public bool ComplainsWinter2018 { get; private set; }

		[JsonProperty("ComplainsSummer2018")]
		public bool ComplainsSummer2018 { get; private set; }

		/// <summary>
		/// Holds the winter (else summer) heater/cooler air pressure drop, but only when AhuOldCode
		/// contains one of four listed codes. It is 0 otherwise. It is subtracted from both supply
		/// and exhaust internal drops.
		/// </summary>
		[JsonProperty("IntPressureDropNonVentilationComponents")]
		public double IntPressureDropNonVentilationComponents { get; private set; }

		/// <summary>
		/// Equals max(supply, exhaust) flow / 3600 / FilterArea; Otk units use supply flow only. A
		/// FilterArea of 0 gives an infinite value, not an exception, because this is double
		/// division.
		/// </summary>
		[JsonProperty("FaceVelocityWinter")]
		public double FaceVelocityWinter { get; private set; }

		[JsonProperty("FaceVelocitySummer")]
		public double FaceVelocitySummer { get; private set; }

		[JsonProperty("UnitCategory")]
		public string UnitCategory { get; private set; }

		/// <summary>
		/// The only property with a public setter. The constructor only ever sets it to true, never
		/// back to false.
		/// </summary>
		[JsonProperty("ZenterelWarning")]
		public bool ZenterelWarning { get; set; }

        #endregion

        /// <summary>
        /// Leaves every property at its default. Json.NET can build an instance with this and fill
        /// the JsonProperty-marked private setters.
        /// </summary>
        public DomektSpecificData() { }

        /// <summary>
        /// fanPolynom needs at least 11 coefficients, casingPolynom 7 and kFilterSupply 2, each
        /// with the highest power first, as used in the root search. maxFlow caps MaxFlowRate, and
        /// heatExchManufacturer 5 enables the flow-balance warning at the end.
        /// </summary>
        public DomektSpecificData(ObrobexAhu ahu, double kRot, double kHw,
                                    double[] kFilterSupply, double[] kFilterExhaust, double[] casingPolynom, double[] fanPolynom, int maxFlow,
                                    string[] suppressionElements,
                                    int fanManufacturer, int fanId, string inputPower, string fanData,
                                    int heatExchManufacturer, string heatExchCalcString,
                                    string unitCategory) : base(ahu) 
        {
            // A season's flag decides whether its Vd/Hed/Hcd records are read at all. The silencer
            // step and SpiChart fall back to summer records when winter is unused.
            bool winterIsUsed        = ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.IsUsed;
            bool summerIsUsed        = ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.IsUsed;
            bool isDomektOtk         = ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Otk;
            bool isDomektRhpHrs      = ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rhp;
            // Nonzero only for an M5 supply filter. These amounts are subtracted from the non-Otk
            // SFP-int limits.
            double filterCorrection2016 = 0;
            double filterCorrection2018 = 0;
            if (ahu.SelectUnitData.AhuGeneralData.FilterClassSupply == FilterClass.M5)
            {
                filterCorrection2016 = 200;
                filterCorrection2018 = 190;
            }
            // exhaustFanPressDownStream collects only exhaust silencer drops. filterDirtyPress
            // collects every extra supply-side drop: summer cooler, coil, duct changeover, duct
            // cooler and supply silencers. Only the supply internal drop subtracts it.
            double exhaustFanPressDownStream = 0;
            double filterDirtyPress          = 0;
            double internalPdSummerCooler    = 0.0;

            // This initial value survives only for the four codes tested next. For every other
            // unit it is zeroed, and the coil drops are added to filterDirtyPress instead, so they
            // affect only the supply side.
            IntPressureDropNonVentilationComponents  = (winterIsUsed ? ahu.CalculationUnitData.WinterHcd.AirPressDrop : ahu.CalculationUnitData.SummerHcd.AirPressDrop);

            // string.Contains is an ordinal, case-sensitive match here, so a code with different
            // casing falls into the zeroing branch.
            var keepsHeaterDrop = ahu.SelectUnitData.AhuOldCode.Contains("REGO-900") || ahu.SelectUnitData.AhuOldCode.Contains("RECU-900") ||
                ahu.SelectUnitData.AhuOldCode.Contains("OTK-800") || ahu.SelectUnitData.AhuOldCode.Contains("OTK-1000");
            if (!keepsHeaterDrop)
            {
                IntPressureDropNonVentilationComponents = 0.0;

                //internal pressure drop of the summer cooler
                if (summerIsUsed && ahu.CalculationUnitData.SummerWcd.AirPressDrop != 0.0)
                {
                    // A fixed 15 whenever summer is used and the summer cooler record has a
                    // non-zero drop. The same value is later subtracted from the winter exhaust
                    // component drop.
                    internalPdSummerCooler = 15.0;
                }

                filterDirtyPress += internalPdSummerCooler;


                bool isWaterChangeOver = false;
                // Both null checks guard only these flags. Later code reads WinterHcd/SummerHcd
                // directly when the season flag is set.
                if (ahu.CalculationUnitData.SummerHcd != null) isWaterChangeOver = ahu.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.WaterChangeOver;
                // A changeover coil is considered when winter is used, or when summer is used with
                // a water changeover coil. It is never considered when the unit has no heater.
                bool isNeedChangeOver = (winterIsUsed || (summerIsUsed && isWaterChangeOver)) && !(ahu.SelectUnitData.AhuOptionsData.AhuHeater == AhuHeater.None);

                bool isSummerElectric = false;
                bool isWinterElectric = false;
                if (ahu.CalculationUnitData.SummerHcd != null) isSummerElectric = ahu.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.Electric;
                if (ahu.CalculationUnitData.WinterHcd != null) isWinterElectric = ahu.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.Electric;
                bool isDuctChangeover = false;
                //recognize duct or freon changeover
                if (ahu.CalculationUnitData.WinterDuctChangeoverDHCW != null)
                {
                    // When a winter duct changeover record exists, it alone decides the flag, even
                    // if its ConnectionSize is null. The summer record is checked only when no
                    // winter record exists.
                    if (ahu.CalculationUnitData.WinterDuctChangeoverDHCW.ConnectionSize != null) isDuctChangeover = ahu.CalculationUnitData.WinterDuctChangeoverDHCW.ConnectionSize != "0";
                }
                else if (ahu.CalculationUnitData.SummerDuctChangeoverDHCW != null && ahu.CalculationUnitData.SummerDuctChangeoverDHCW.ConnectionSize != null)
                {
                    isDuctChangeover = ahu.CalculationUnitData.SummerDuctChangeoverDHCW.ConnectionSize != "0";
                }

                // A water coil's drop is added only when the duct changeover is absent, or when
                // either season's coil is electric.
                if (isNeedChangeOver)
                {
                    //condition to exclude freon change over or to exclude freon duct changeover (exception)
                    if (!isDuctChangeover || isSummerElectric || isWinterElectric)
                    {
                        if ((winterIsUsed && ahu.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.WaterDh) ||
                        (summerIsUsed && ahu.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.WaterDh))
                        {
                            // The added drop is the winter coil's whenever winter is used, even if
                            // only the summer coil is WaterDh. For example, winter used with an
                            // electric coil and summer WaterDh still adds the winter coil drop.
                            filterDirtyPress += winterIsUsed ? ahu.CalculationUnitData.WinterHcd.AirPressDrop : ahu.CalculationUnitData.SummerHcd.AirPressDrop;
                        }
                    }
                }


                // Runs independently of the coil branch above. With an electric coil and a duct
                // changeover, both blocks can add to filterDirtyPress.
                if (isDuctChangeover)
                {
                    // An electric winter coil, or a missing winter record, sends this to the summer
                    // duct coil's drop, or adds nothing when summer is unused or has no record.
                    if (!isWinterElectric && winterIsUsed && ahu.CalculationUnitData.WinterDuctChangeoverDHCW != null)
                    {
                        filterDirtyPress += ahu.CalculationUnitData.WinterDuctChangeoverDHCW.AirPressDrop;
                    }
                    else if (summerIsUsed && ahu.CalculationUnitData.SummerDuctChangeoverDHCW != null)
                    {
                        filterDirtyPress += ahu.CalculationUnitData.SummerDuctChangeoverDHCW.AirPressDrop;
                    }
                }


                // A duct air cooler adds its drop when it is flagged as used and its connection
                // size is not "0". SummerWcd is read here without a null check.
                if (ahu.CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctAirCoolerIsUsed != 0 && ahu.CalculationUnitData.SummerWcd.ConnectionSize != "0")
                {
                    filterDirtyPress += ahu.CalculationUnitData.SummerWcd.AirPressDrop;
                }
            }

            if (winterIsUsed)
            {
                // For example, supply 1800 and exhaust 1500 with FilterArea 0.25 give
                // 1800/3600/0.25 = 2.0.
                FaceVelocityWinter = Math.Max(ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow,
                    ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow) / 3600.0 / ahu.SelectUnitData.AhuGeneralData.FilterArea;
            }
            if (summerIsUsed)
            {
                FaceVelocitySummer = Math.Max(ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow,
                    ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow) / 3600.0 / ahu.SelectUnitData.AhuGeneralData.FilterArea;
            }
            // Otk units move air on the supply side only, so this overwrites the value above with
            // supply flow alone. In the example that gives the same 2.0.
            if (isDomektOtk)
            {
                if (winterIsUsed)
                {
                    FaceVelocityWinter = ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow / 3600.0 / ahu.SelectUnitData.AhuGeneralData.FilterArea;
                }
                if (summerIsUsed)
                {
                    FaceVelocitySummer = ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow / 3600.0 / ahu.SelectUnitData.AhuGeneralData.FilterArea;
                }
            }
            //silencer pressure drop calc
            if (winterIsUsed)
            {
                // A silencer counts when its type string is non-empty. Supply silencers add to
                // filterDirtyPress and exhaust silencers to exhaustFanPressDownStream.
                if (ahu.CalculationUnitData.WinterVd.SilencerTypeSupplyInlet != "")
                {
                    filterDirtyPress += ahu.CalculationUnitData.WinterVd.SilencerSupplyInletPressure;
                }
                if (ahu.CalculationUnitData.WinterVd.SilencerTypeSupplyOutlet != "")
                {
                    filterDirtyPress += ahu.CalculationUnitData.WinterVd.SilencerSupplyOutletPressure;
                }

                if (ahu.CalculationUnitData.WinterVd.SilencerTypeExhaustInlet != "")
                {
                    exhaustFanPressDownStream += ahu.CalculationUnitData.WinterVd.SilencerExhaustInletPressure;
                }
                if (ahu.CalculationUnitData.WinterVd.SilencerTypeExhaustOutlet != "")
                {
                    exhaustFanPressDownStream += ahu.CalculationUnitData.WinterVd.SilencerExhaustOutletPressure;
                }
            }
            else
            {
                // Used whenever winter is unused, even if summer is unused too, so SummerVd must
                // be present in that case.
                if (ahu.CalculationUnitData.SummerVd.SilencerTypeSupplyInlet != "")
                {
                    filterDirtyPress += ahu.CalculationUnitData.SummerVd.SilencerSupplyInletPressure;
                }
                if (ahu.CalculationUnitData.SummerVd.SilencerTypeSupplyOutlet != "")
                {
                    filterDirtyPress += ahu.CalculationUnitData.SummerVd.SilencerSupplyOutletPressure;
                }

                if (ahu.CalculationUnitData.SummerVd.SilencerTypeExhaustInlet != "")
                {
                    exhaustFanPressDownStream += ahu.CalculationUnitData.SummerVd.SilencerExhaustInletPressure;
                }
                if (ahu.CalculationUnitData.SummerVd.SilencerTypeExhaustOutlet != "")
                {
                    exhaustFanPressDownStream += ahu.CalculationUnitData.SummerVd.SilencerExhaustOutletPressure;
                }
            }


            //RHP перепад давления включить в вычисление давления вентиляторов
            double supplyFanRhpPressDrop = 0.0;
            // Rhp units add the rotor's own drops. The exhaust side gets an extra 20, and when
            // both seasons are used each side keeps the larger season value.
            double exhaustFanRhpPressDrop = 0.0;
            if (isDomektRhpHrs)
            {
                if (winterIsUsed)
                {
                    supplyFanRhpPressDrop = ahu.CalculationUnitData.WinterHed.SupplyAirPressureDropRHP;
                    exhaustFanRhpPressDrop = ahu.CalculationUnitData.WinterHed.ExhaustAirPressureDropRHP + 20.0;
                }
                if (summerIsUsed)
                {
                    supplyFanRhpPressDrop = Math.Max(supplyFanRhpPressDrop, ahu.CalculationUnitData.SummerHed.SupplyAirPressureDropRHP);
                    exhaustFanRhpPressDrop = Math.Max(exhaustFanRhpPressDrop, ahu.CalculationUnitData.SummerHed.ExhaustAirPressureDropRHP + 20.0);
                }
            }

            if (winterIsUsed)
            {
                // The fan's static pressure minus every known drop leaves the internal drop, which
                // is written back into the ahu. For example, 400 − 0 − 80 (Hed) − 50 (filter) −
                // (150 + 30) − 0 = 90.
                ahu.CalculationUnitData.WinterVd.SupplyInternalPd = ahu.CalculationUnitData.WinterVd.SupplyFanStaticPress -
                                                                    IntPressureDropNonVentilationComponents -
                                                                    ahu.CalculationUnitData.WinterHed.SupplyPressDrop -
                                                                    ahu.CalculationUnitData.WinterVd.FilterPdSupply -
                                                                    (ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyPress + filterDirtyPress) -
                                                                    supplyFanRhpPressDrop;

                // Continuing the example, 80 + 90 + 50 = 220, which is the supply fan static
                // pressure minus the external pressure and the extra drops.
                VentComponentPdWinterSupply =
                    ahu.CalculationUnitData.WinterHed.SupplyPressDrop +
                    ahu.CalculationUnitData.WinterVd.SupplyInternalPd +
                    ahu.CalculationUnitData.WinterVd.FilterPdSupply;

                // When either motor power is non-zero, both the power sum and the fan efficiencies
                // use the motor values, scaled by 1000. Otherwise they use the fan usable powers,
                // scaled by 0.001 in the sum.
                bool condition = ahu.CalculationUnitData.WinterVd.SupplyElectricPowerToMotorPM != 0.0 ||
                                 ahu.CalculationUnitData.WinterVd.ExhaustElectricPowerToMotorPM != 0.0;
                if (condition)
                {
                    EffectElPowerInputWinter = ahu.CalculationUnitData.WinterVd.SupplyElectricPowerToMotorPM +
                                               ahu.CalculationUnitData.WinterVd.ExhaustElectricPowerToMotorPM;
                }
                else
                {
                    EffectElPowerInputWinter =
                        0.001 *
                        (ahu.CalculationUnitData.WinterVd.SupplyFanUsablePower + ahu.CalculationUnitData.WinterVd.ExhaustFanUsablePower);
                }
                // Efficiency in percent, computed as 100 × flow × static pressure / power / 3600.
                // For example, 100 × 1800 × 400 / 400 / 3600 = 50. A power of 0 gives infinity or
                // NaN.
                double fanEfficiencySupply = 100 * ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow *
                                             ahu.CalculationUnitData.WinterVd.SupplyFanStaticPress /
                                             (condition
                                                ? ahu.CalculationUnitData.WinterVd.SupplyElectricPowerToMotorPM * 1000.0
                                                : ahu.CalculationUnitData.WinterVd.SupplyFanUsablePower) / 3600.0;
                if (isDomektOtk)
                {
                    // For example, flow 1800 and AhuSfpV 1000 give ln(0.5) ≈ −0.693. Then 0.062 ×
                    // −0.693 + 0.42 ≈ 0.377, which rounds to 38.
                    MinimumFanEfficiencyWinter2018 = Math.Round((0.062 * Math.Log(ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow / 3600.0 *
                                                                (ahu.CalculationUnitData.WinterVd.AhuSfpV / 1000.0)) + 0.42) * 100.0, 0, MidpointRounding.AwayFromZero);
                    // With the example values, 100 × 220 / 50 = 440.
                    SfPintWinter = 100.0 * (VentComponentPdWinterSupply / fanEfficiencySupply);
                    SfPintlimitWinter2016 = 250.0;
                    SfPintlimitWinter2018 = 230.0;
                    // The efficiency threshold grows with the log of usable power in kilowatts.
                    // For 400 W it is 6.2 × ln(0.4) + 35 ≈ 29.3 for 2016 and ≈ 36.3 for 2018.
                    ComplainsWinter2016 = SfPintWinter < SfPintlimitWinter2016 &&
                                           fanEfficiencySupply > (6.2 * Math.Log(ahu.CalculationUnitData.WinterVd.SupplyFanUsablePower * 0.001) + 35.0);
                    ComplainsWinter2018 = SfPintWinter < SfPintlimitWinter2018 &&
                                          fanEfficiencySupply > (6.2 * Math.Log(ahu.CalculationUnitData.WinterVd.SupplyFanUsablePower * 0.001) + 42.0);
                }
                else
                {
                    // This mirrors the supply formula with exhaust values, subtracting exhaust
                    // silencer drops instead of filterDirtyPress. The same non-ventilation drop is
                    // subtracted on both sides.
                    ahu.CalculationUnitData.WinterVd.ExhaustInternalPd = ahu.CalculationUnitData.WinterVd.ExhaustFanStaticPress -
                                                                         IntPressureDropNonVentilationComponents -
                                                                         ahu.CalculationUnitData.WinterHed.ExhaustPressDrop -
                                                                         ahu.CalculationUnitData.WinterVd.FilterPdExhaust -
                                                                         (ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustPress +
                                                                          exhaustFanPressDownStream) -
                                                                         exhaustFanRhpPressDrop;
                    // Unlike the summer exhaust value below, this subtracts internalPdSummerCooler
                    // (0 or 15).
                    VentComponentPdWinterExhaust =
                        ahu.CalculationUnitData.WinterHed.ExhaustPressDrop +
                        ahu.CalculationUnitData.WinterVd.ExhaustInternalPd +
                        ahu.CalculationUnitData.WinterVd.FilterPdExhaust -
                        internalPdSummerCooler;
                    MinimumFanEfficiencyHRSWinter2018 = isDomektRhpHrs ? 68 : 73;
                    double fanEfficiencyExhaust = 100 * ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow *
                                                  ahu.CalculationUnitData.WinterVd.ExhaustFanStaticPress /
                                                  (condition
                                                    ? ahu.CalculationUnitData.WinterVd.ExhaustElectricPowerToMotorPM * 1000.0
                                                    : ahu.CalculationUnitData.WinterVd.ExhaustFanUsablePower) / 3600.0;
                    // Both sides contribute for units with heat recovery. Each side's drop is
                    // divided by that side's efficiency percentage.
                    SfPintWinter = 100.0 * (VentComponentPdWinterSupply / fanEfficiencySupply + VentComponentPdWinterExhaust / fanEfficiencyExhaust);
                    // Average of supply and exhaust flow per second. For example, 1800 and 1500
                    // give 0.5 × (0.5 + 0.4167) ≈ 0.458.
                    double flow = 0.5 * (ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow / 3600.0 +
                                         ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow / 3600.0);
                    // This bonus grows with balanced efficiency above a threshold. For example,
                    // efficiency 80 gives (0.80 − 0.67) × 3000 = 390 for 2016 and (0.80 − 0.73) ×
                    // 3000 = 210 for 2018.
                    double additional2016 = ahu.CalculationUnitData.WinterHed.BalancedEfficiency > 67.0 ? (ahu.CalculationUnitData.WinterHed.BalancedEfficiency * 0.01 - 0.67) * 3000.0 : 0.0;
                    double additional2018 = ahu.CalculationUnitData.WinterHed.BalancedEfficiency > 73.0 ? (ahu.CalculationUnitData.WinterHed.BalancedEfficiency * 0.01 - 0.73) * 3000.0 : 0.0;
                    // The limit falls with flow up to 2 and stays flat after that; both branches
                    // meet at flow 2 (1200 − 300 = 900). Continuing the example with an M5 filter:
                    // 1200 + 390 − 68.75 − 200 ≈ 1321 for 2016, and 1100 + 210 − 68.75 − 190 ≈
                    // 1051 for 2018.
                    SfPintlimitWinter2016 = flow < 2.0 ? 1200.0 + additional2016 - 150 * flow - filterCorrection2016 : 900.0 + additional2016 - filterCorrection2016;
                    SfPintlimitWinter2018 = flow < 2.0 ? 1100.0 + additional2018 - 150 * flow - filterCorrection2018 : 800.0 + additional2018 - filterCorrection2018;
                    // Passing requires balanced efficiency strictly above 67 (2016) or 73 (2018)
                    // in addition to the SFP-int limit.
                    ComplainsWinter2016 = SfPintWinter < SfPintlimitWinter2016 && ahu.CalculationUnitData.WinterHed.BalancedEfficiency > 67.0;
                    ComplainsWinter2018 = SfPintWinter < SfPintlimitWinter2018 && ahu.CalculationUnitData.WinterHed.BalancedEfficiency > 73.0;
                }
            }
            // Mirrors the winter block using summer records and the same shared drop totals. It
            // has only 2018 limits and flags, and its exhaust component drop does not subtract the
            // summer cooler.
            if (summerIsUsed)
            {
                ahu.CalculationUnitData.SummerVd.SupplyInternalPd = ahu.CalculationUnitData.SummerVd.SupplyFanStaticPress -
                                                                    IntPressureDropNonVentilationComponents -
                                                                    ahu.CalculationUnitData.SummerHed.SupplyPressDrop -
                                                                    ahu.CalculationUnitData.SummerVd.FilterPdSupply -
                                                                    (ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyPress + filterDirtyPress) -
                                                                    supplyFanRhpPressDrop;

                VentComponentPdSummerSupply =
                    ahu.CalculationUnitData.SummerHed.SupplyPressDrop +
                    ahu.CalculationUnitData.SummerVd.SupplyInternalPd +
                    ahu.CalculationUnitData.SummerVd.FilterPdSupply;

                bool condition = ahu.CalculationUnitData.SummerVd.SupplyElectricPowerToMotorPM != 0.0 ||
                     ahu.CalculationUnitData.SummerVd.ExhaustElectricPowerToMotorPM != 0.0;
                if (condition)
                {
                    EffectElPowerInputSummer = ahu.CalculationUnitData.SummerVd.SupplyElectricPowerToMotorPM +
                                               ahu.CalculationUnitData.SummerVd.ExhaustElectricPowerToMotorPM;
                }
                else
                {
                    EffectElPowerInputSummer =
                        0.001 *
                        (ahu.CalculationUnitData.SummerVd.SupplyFanUsablePower + ahu.CalculationUnitData.SummerVd.ExhaustFanUsablePower);
                }
                double fanEfficiencySupply = 100 * ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow *
                                             ahu.CalculationUnitData.SummerVd.SupplyFanStaticPress /
                                             (condition
                                                ? ahu.CalculationUnitData.SummerVd.SupplyElectricPowerToMotorPM * 1000.0
                                                : ahu.CalculationUnitData.SummerVd.SupplyFanUsablePower) / 3600.0;
                if (isDomektOtk)
                {
                    MinimumFanEfficiencySummer2018 = Math.Round((0.062 * Math.Log(ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow / 3600.0 *
                                                                (ahu.CalculationUnitData.SummerVd.AhuSfpV / 1000.0)) + 0.42) * 100.0, 0, MidpointRounding.AwayFromZero);
                    SfPintSummer = 100.0 * (VentComponentPdSummerSupply / fanEfficiencySupply);
                    SfPintlimitSummer2018 = 230.0;
                    ComplainsSummer2018 = SfPintSummer < SfPintlimitSummer2018 &&
                                          fanEfficiencySupply > (6.2 * Math.Log(ahu.CalculationUnitData.SummerVd.SupplyFanUsablePower * 0.001) + 42.0);
                }
                else
                {
                    ahu.CalculationUnitData.SummerVd.ExhaustInternalPd = ahu.CalculationUnitData.SummerVd.ExhaustFanStaticPress -
                                                                         IntPressureDropNonVentilationComponents -
                                                                         ahu.CalculationUnitData.SummerHed.ExhaustPressDrop -
                                                                         ahu.CalculationUnitData.SummerVd.FilterPdExhaust -
                                                                         (ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustPress +
                                                                          exhaustFanPressDownStream) -
                                                                         exhaustFanRhpPressDrop;
                    VentComponentPdSummerExhaust =
                        ahu.CalculationUnitData.SummerHed.ExhaustPressDrop +
                        ahu.CalculationUnitData.SummerVd.ExhaustInternalPd +
                        ahu.CalculationUnitData.SummerVd.FilterPdExhaust;
                    MinimumFanEfficiencyHRSSummer2018 = isDomektRhpHrs ? 68 : 73;
                    double fanEfficiencyExhaust = 100 * ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow *
                                                  ahu.CalculationUnitData.SummerVd.ExhaustFanStaticPress /
                                                  (condition
                                                    ? ahu.CalculationUnitData.SummerVd.ExhaustElectricPowerToMotorPM * 1000.0
                                                    : ahu.CalculationUnitData.SummerVd.ExhaustFanUsablePower) / 3600.0;
                    SfPintSummer = 100.0 * (VentComponentPdSummerSupply / fanEfficiencySupply + VentComponentPdSummerExhaust / fanEfficiencyExhaust);
                    double flow = 0.5 * (ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow / 3600.0 +
                                         ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow / 3600.0);
                    double additional2018 = ahu.CalculationUnitData.SummerHed.BalancedEfficiency > 73.0 ? (ahu.CalculationUnitData.SummerHed.BalancedEfficiency * 0.01 - 0.73) * 3000.0 : 0.0;
                    SfPintlimitSummer2018 = flow < 2.0 ? 1100.0 + additional2018 - 150 * flow - filterCorrection2018 : 800.0 + additional2018 - filterCorrection2018;
                    ComplainsSummer2018 = SfPintSummer < SfPintlimitSummer2018 && ahu.CalculationUnitData.SummerHed.BalancedEfficiency > 73.0;
                }

            }

            // Спи
            double controlFactor = ahu.SelectUnitData.AhuOptionsData.AhuController == AhuController.C5 | ahu.SelectUnitData.AhuOptionsData.AhuController == AhuController.C6 ? 0.65 : 0.85;

            // These three parallel tables each need three entries; index x of each feeds Sec[x],
            // Aec[x] and Ahs[x].
            int[] sfpReferPressDiff                       = { 6552, 5112, 4392 }; //Также в калькуляторе "DOMEKT_SPECIFIC_DATA"
            double[] sfpAdditionalParameters              = { 14.5, 9.5, 5.0 };   //Также в калькуляторе "DOMEKT_SPECIFIC_DATA"
            double[] additionalPressDrop                  = { 5.82, 0.45, 0.0 };  //Также в калькуляторе "DOMEKT_SPECIFIC_DATA"
            // For every type except Recu and Cf, only the third entry (0.0) is left, so
            // additionalPressDrop adds nothing.
            if (ahu.SelectUnitData.AhuOptionsData.AhuType != AhuType.Recu && ahu.SelectUnitData.AhuOptionsData.AhuType != AhuType.Cf)
            {
                additionalPressDrop[0] = 0.0;
                additionalPressDrop[1] = 0.0;
            }

            // The root is where the fan curve minus casing, supply filter, rotor and heater losses
            // leaves exactly 100. The secant search is given the arguments 0, 10 and 0.001. The
            // fan polynomial has degree 10 and the casing polynomial degree 6.
            MaxFlowRate = NumMethods.SecantMethod(x => fanPolynom[0] * Math.Pow(x, 10) +
                                                       fanPolynom[1] * Math.Pow(x, 9) +
                                                       fanPolynom[2] * Math.Pow(x, 8) +
                                                       fanPolynom[3] * Math.Pow(x, 7) +
                                                       fanPolynom[4] * Math.Pow(x, 6) +
                                                       fanPolynom[5] * Math.Pow(x, 5) +
                                                       fanPolynom[6] * Math.Pow(x, 4) +
                                                       fanPolynom[7] * Math.Pow(x, 3) +
                                                       fanPolynom[8] * Math.Pow(x, 2) +
                                                       fanPolynom[9] * (x) +
                                                       fanPolynom[10] -
                                                       casingPolynom[0] * Math.Pow(x, 6) -
                                                       casingPolynom[1] * Math.Pow(x, 5) -
                                                       casingPolynom[2] * Math.Pow(x, 4) -
                                                       casingPolynom[3] * Math.Pow(x, 3) -
                                                       casingPolynom[4] * Math.Pow(x, 2) -
                                                       casingPolynom[5] * (x) -
                                                       casingPolynom[6] -
                                                       kFilterSupply[0] * Math.Pow(x, 2) -
                                                       kFilterSupply[1] * (x) -
                                                       kRot * x -
                                                       kHw * Math.Pow(x, 2) -
                                                       100,
                                                       0, 10, 0.001);

            // Two caps apply: the limit passed in, then 1000. For example, a root of 1240 with
            // maxFlow 900 gives 900.
            MaxFlowRate = Math.Min(MaxFlowRate, maxFlow);

            MaxFlowRate = Math.Min(MaxFlowRate, 1000.0);

            int panelThickness = ahu.SelectUnitData.AhuGeneralData.PanelThickness;
            FilterClass filterClassS = ahu.SelectUnitData.AhuGeneralData.FilterClassSupply;
            FilterClass filterClassE = ahu.SelectUnitData.AhuGeneralData.FilterClassExhaust;

            // This one instance is reused for two GetData runs, and its properties are read after
            // each. PowerMaxFlowRate must be read before the second run, and Spi and CasingLwa
            // after it.
            VentilatorData ventilatorMax = new VentilatorData();
            double suppressions;
            if (winterIsUsed) suppressions = IntPressureDropNonVentilationComponents; else suppressions = IntPressureDropNonVentilationComponents;

            // Flow is truncated to int on both sides with 100 on both sides. The air states are
            // fixed, and the heat exchanger record is winter's when winter is used, else summer's.
            ventilatorMax.GetData(new FlowPressData((int)MaxFlowRate, 100, (int)MaxFlowRate, 100), new TempHumidData(7, 80, 20, 37.7), fanManufacturer, fanId,
                "", inputPower, 0, fanData, 0,
                fanPolynom, casingPolynom, filterClassS, filterClassE, kFilterSupply, kFilterExhaust, 0, kHw, 0, kRot, suppressionElements, ahu.SelectUnitData.AhuOldCode, panelThickness,
                false, (winterIsUsed ? ahu.CalculationUnitData.WinterHed : ahu.CalculationUnitData.SummerHed), suppressions);

            PowerMaxFlowRate = ventilatorMax.SupplyFanUsablePower + 3.0;

            // Reference point used by the heat exchanger, the second fan run and Spi.
            ReferFlowRate = 0.7 * MaxFlowRate / 3600.0;

            HeatExchangerData heatExchangerDataWinter = new HeatExchangerData();
            int errorCode = 0;
            // Heat-exchanger efficiency at the reference flow and 50 Pa, under fixed air states.
            // errorCode is passed by reference and not read afterwards.
            heatExchangerDataWinter.GetData(new FlowPressData((int)(ReferFlowRate * 3600.0), 50, (int)(ReferFlowRate * 3600.0), 50), new TempHumidData(7, 80, 20, 37.7),
                heatExchManufacturer, heatExchCalcString, "", ahu.SelectUnitData.AhuOptionsData.RotorWave, true, false, false, 0.0, 0.0, false, ahu.SelectUnitData.AhuShortCode, ref errorCode);
            // Used as a percentage in Sec and Ahs through the factor (1 − 0.01 ×
            // ThermalEfficiency).
            ThermalEfficiency = heatExchangerDataWinter.SupplyDryTempEfficiency;

            // This fixed value is the same 50 passed to the two reference runs.
            ReferPressDiff = 50.0;

            // Overwrites the results of the first run. CasingLw needs at least nine entries for
            // index 8 to exist.
            ventilatorMax.GetData(new FlowPressData((int)(ReferFlowRate * 3600.0), 50, (int)(ReferFlowRate * 3600.0), 50), new TempHumidData(7, 80, 20, 37.7),
                fanManufacturer, fanId, "", inputPower, 0, fanData, 0,
                fanPolynom, casingPolynom, filterClassS, filterClassE, kFilterSupply, kFilterExhaust, 0, kHw, 0, kRot, suppressionElements, ahu.SelectUnitData.AhuOldCode, panelThickness,
                false, (winterIsUsed ? ahu.CalculationUnitData.WinterHed : ahu.CalculationUnitData.SummerHed), suppressions);
            CasingLwa = ventilatorMax.CasingLw[8];

            // 5.3 is added for Rego and Rhp units only.
            double rotorcontrollerpower = (ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rego | isDomektRhpHrs ? 5.3 : 0.0);

            double automaticController = 0.0;
            AhuController ac = ahu.SelectUnitData.AhuOptionsData.AhuController;
            // Controllers not listed add 0.
            switch (ac)
            {
                case AhuController.C3:
                    automaticController = 7.0;
                    break;
                case AhuController.C4:
                    automaticController = 4.0;
                    break;
                case AhuController.C5:
                    automaticController = 8.7;
                    break;
                case AhuController.C6:
                    automaticController = 2.0;
                    break;
            }
            // Если явно указано Domekt P, то тогда используем коэффициент 0.95
            double correctionFactor = ahu.SelectUnitData.AhuShortCode.Contains("Domekt P") ? 0.95 : 0.9;
            // For example, usable powers 150 and 150 with rotor 5.3 and controller 7 sum to 312.3.
            // Multiplying by 0.9 gives 281.07, and 0.001 × 281.07 / 350 (0.7 × MaxFlowRate 500) ≈
            // 0.000803. Here correctionFactor is 0.95 only when AhuShortCode contains that exact
            // text.
            Spi = 0.001 * (ventilatorMax.SupplyFanUsablePower + ventilatorMax.ExhaustFanUsablePower + rotorcontrollerpower + automaticController) * correctionFactor / (3600.0 * ReferFlowRate);

            // The int flow becomes double in the division. A flow of 0 gives infinity or NaN, and
            // unlike Spi there is no 0.001 factor.
            var spiFunction = new Func<double, double, int, double>((supplyFanUsablePower, exhaustFanUsablePower, supplyFlow) =>
            {
                return (supplyFanUsablePower + exhaustFanUsablePower + rotorcontrollerpower + automaticController) * correctionFactor / (supplyFlow);
            });
            SpiChart = winterIsUsed ? spiFunction(ahu.CalculationUnitData.WinterVd.SupplyFanUsablePower, ahu.CalculationUnitData.WinterVd.ExhaustFanUsablePower,
                ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow) :
                spiFunction(ahu.CalculationUnitData.SummerVd.SupplyFanUsablePower, ahu.CalculationUnitData.SummerVd.ExhaustFanUsablePower,
                ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow);

            // Uses the unscaled Spi, so the Spi *= 1000 below must stay after this loop and the
            // Aec loop.
            Sec = new double[3];
            for (byte x = 0; x < 3; x++)
            {
                //калькулятор DELTA-P
                Sec[x] = 31317.000000000004 * Math.Pow(controlFactor, 2) * Spi -
                         sfpReferPressDiff[x] * sfpAdditionalParameters[x] * Math.Pow(0.75, -1) * 0.000344 * (2.2 - 1.3 * controlFactor * 1.1 * (1.0 - 0.01 * ThermalEfficiency)) +
                         additionalPressDrop[x];
            }

            // Rego/Rhp units map to Regenerative, Recu/Cf units to Recuperative, and every other
            // type (including Otk) to None.
            switch (ahu.SelectUnitData.AhuOptionsData.AhuType)
            {
                case AhuType.Rego:
                case AhuType.Rhp:
                    DomektHrsType = DomektHrsType.Regenerative;
                    break;
                case AhuType.Recu:
                case AhuType.Cf:
                    DomektHrsType = DomektHrsType.Recuperative;
                    break;
                default:
                    DomektHrsType = DomektHrsType.None;
                    break;
            }

            ControlFactor = controlFactor;
            // Comparing within 0.01 avoids exact double equality. The result is VAV for 0.85 and
            // CAV for 0.65.
            ControlTypology = Math.Abs(ControlFactor - 0.85) < 0.01 ? Enums.ControlTypology.VAV : Enums.ControlTypology.CAV;

            if (isDomektOtk)
            {
                UnidirectGrillInstruct = "Necessary to install regulated supply/exhaust grilles in the facade (roof) for natural air supply/extraction by EN 13142 (4.2; 4.3).";
            }

            //рачет обоих режимах:
            Aec = new double[3];
            Ahs = new double[3];
            for (byte x = 0; x < 3; x++)
            {
                Aec[x] = (12526.800000000001 * Math.Pow(controlFactor, 2) * Spi + additionalPressDrop[x]) * 100.0;
                // Depends on ThermalEfficiency, so the heat exchanger run above must finish first.
                Ahs[x] = sfpReferPressDiff[x] * sfpAdditionalParameters[x] * Math.Pow(0.75, -1) * 0.000344 * (2.2 - 1.3 * controlFactor * 1.1 * (1.0 - 0.01 * ThermalEfficiency));
            }
            // From here on Spi holds the ×1000 value that is serialized.
            Spi *= 1000.0;
            
            UnitCategory = unitCategory;

            // The warning is raised when either season's supply and exhaust flows differ, even for
            // a season marked unused.
            if (heatExchManufacturer == 5)
            {
                if (ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow != ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow ||
                    ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow != ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow)
                {
                    ZenterelWarning = true;
                }
            }
        }
    }
}
