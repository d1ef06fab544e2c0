/*
 * Runs one of six external exchanger calculators, chosen by the manufacturer number, and stores
 * its supply efficiency and both pressure drops. A second run with the exhaust flow set equal to
 * the supply flow gives the balanced efficiency. Every calculator branch returns the same
 * three-element array (efficiency, supply drop, exhaust drop), so GetData reads one shape whatever
 * the manufacturer. The selection string goes into ObrobexAhu's static state first, and a sized
 * reversible heat pump leaves its compressor model in ObrobexAhu's static field for the season.
 */
namespace AKompakt.Classes
{
    using System;
    using System.Globalization;
    using System.Linq;
    using AKompakt.Enums;
    using AKompakt.Structures;

    /// <summary>
    /// The heat exchanger of one season: its air pressure drops (Pa) and supply dry temperature
    /// efficiencies (%), from this project's exchanger calculators, and the pressure drops of the
    /// reversible heat pump's coils where the unit has one.
    /// </summary>
    public class HeatExchangerData
    {
        public double SupplyPressDrop { get; private set; }
        public double ExhaustPressDrop { get; private set; }
        public double SupplyDryTempEfficiency { get; private set; }
        public double BalancedEfficiency { get; private set; }
        public double SupplyAirPressureDropRHP { get; private set; }
        public double ExhaustAirPressureDropRHP { get; private set; }

        /// <summary>
        /// Calculates the exchanger for the flows of flowPressData, with the outdoor air on the
        /// supply side and the room air on the exhaust side. The manufacturer picks the
        /// calculator and calcString its selection:
        /// 1 counterflow (005), "TYPE;WIDTH"; 2 combi counterflow (010), "MODEL;WIDTH";
        /// 3 cross-flow (009), "PLATESIDE;LENGTH;SPACING;THICKNESS"; 4 REK+ (012),
        /// "WIDTH;PLATEDISTANCE;TYPE"; 5 Zenterel recuperator (011), the model name such as Rs160;
        /// 6 rotor (003), the diameter, with rotorWave, hasHousing, purge, deltaP and
        /// effCorrection. The balanced efficiency is the supply efficiency with the exhaust flow
        /// equal to the supply flow. A non-empty rhpCalcString is the size of a Domekt reversible
        /// heat pump (002), run in heating in winter and in cooling in summer towards the supply
        /// temperature AirOutParameterValue; errorCode takes its error code.
        /// </summary>
        public void GetData(FlowPressData flowPressData, TempHumidData tempHumidData, int manufacturer, string calcString, string rhpCalcString,
            RotorWave rotorWave, bool isWinter, bool hasHousing, bool purge, double deltaP, double effCorrection, bool useStandardAirflow,
            string ahuShortCode, ref int errorCode)
        {
            // This is set before any calculation, so it holds the new selection even when the
            // calculation below throws.
            ObrobexAhu._heatExchCalcString = calcString;
            // Reads one semicolon-separated field as an invariant-culture number; for "3;1200",
            // selection(0) is 3 and selection(1) is 1200. A missing field throws
            // IndexOutOfRangeException, and a non-numeric one throws FormatException.
            Func<int, double> selection = index => double.Parse(calcString.Split(';')[index], CultureInfo.InvariantCulture);
            // Takes the exhaust flow as a parameter so the same calculation can run a second time
            // for the balanced case.
            Func<int, double[]> calculate = exhaustFlow =>
            {
                double supplyFlow = flowPressData.SupplyFlow, tOut = tempHumidData.OutdoorTemp, rhOut = tempHumidData.OutdoorRh;
                double tRoom = tempHumidData.RoomTemp, rhRoom = tempHumidData.RoomRh;
                switch (manufacturer)
                {
                    case 1:
                        // Temperatures are rounded to whole degrees with Math.Round's
                        // round-half-to-even, so -7.5 becomes -8 and 2.5 becomes 2. A null result
                        // is turned into an exception.
                        var counterflow = new CounterflowCalc.PICalculationPlatformBuilder().Build().Calculate(new CounterflowCalc.Entities.PIInputData
                        {
                            S_Airflow = supplyFlow, S_Temperature = (int)Math.Round(tOut), S_RelativeHumidity = rhOut,
                            E_Airflow = exhaustFlow, E_Temperature = (int)Math.Round(tRoom), E_RelativeHumidity = rhRoom,
                            Width = selection(1), SelectedDimensionNumber = (int)selection(0),
                            Season = isWinter ? CounterflowCalc.Enums.Season.WINTER : CounterflowCalc.Enums.Season.SUMMER
                        }) ?? throw new InvalidOperationException("The counterflow calculator refused " + calcString);
                        return new[] { counterflow.DS_ExchangersEfficiencyDry, counterflow.DS_PressureDrop.Value, counterflow.DE_PressureDrop.Value };
                    case 2:
                        // Unlike the counterflow branch, this one passes temperatures unrounded
                        // and also forwards useStandardAirflow.
                        var combi = new DALBEBEX.EvneTiaPlatformBuilder().Build().Calculate(new DALBEBEX.Entities.EvneTiaInputData
                        {
                            S_Airflow = supplyFlow, S_Temperature = tOut, S_RelativeHumidity = rhOut,
                            E_Airflow = exhaustFlow, E_Temperature = tRoom, E_RelativeHumidity = rhRoom,
                            ModelNumber = (int)selection(0), Width = selection(1), UseStandardAirflow = useStandardAirflow,
                            Season = isWinter ? DALBEBEX.Enums.Season.WINTER : DALBEBEX.Enums.Season.SUMMER
                        }) ?? throw new InvalidOperationException("The combi calculator refused " + calcString);
                        return new[] { combi.DS_ExchangeEfficiencyDry.Value, combi.DS_PressureDrop.Value, combi.DE_PressureDrop.Value };
                    case 3:
                        string crossFlow = "";
                        // Sends sixteen fields: two selection fields, the supply and exhaust air
                        // states, two more selection fields, then six zeros. The result comes back
                        // through crossFlow.
                        new TorvaVio.TorvaVioClass().Skaiciavimas(string.Join(";", new[] { selection(0), selection(1), supplyFlow, tOut, rhOut, exhaustFlow, tRoom, rhRoom, selection(2), selection(3), 0, 0, 0, 0, 0, 0 }), ref crossFlow);
                        // Empty fields are dropped before indexing, so the positions count only
                        // non-empty values, and at least ten are needed below.
                        double[] slots = crossFlow.Split(';').Where(s => s != "").Select(double.Parse).ToArray();
                        return slots.Length > 9 ? new[] { slots[4], slots[8], slots[9] } : throw new InvalidOperationException("The cross-flow calculation refused " + calcString);
                    case 4:
                        string[] rek = new MiviRia.MiviRiaClass().IvedimoDuomenys(supplyFlow, tOut, rhOut, exhaustFlow, tRoom, rhRoom, selection(0), selection(1), (int)selection(2));
                        // A null at position 12 marks a refused input. Positions 12, 16 and 8
                        // supply the efficiency, supply drop and exhaust drop in that order.
                        return rek[12] != null ? new[] { double.Parse(rek[12]), double.Parse(rek[16]), double.Parse(rek[8]) } : throw new InvalidOperationException("The REK+ calculation refused " + calcString);
                    case 5:
                        // Humidities go in as fractions, so 45 % becomes 0.45. Only the supply
                        // flow is passed, which means the exhaust flow does not change this
                        // branch's result.
                        var context = new Zenterel.Recuperators.Context.RecuperatorContext(new Zenterel.Recuperators.Input.InputParameters
                        {
                            Troom = (int)Math.Round(tRoom), Tout = (int)Math.Round(tOut), RHroom = rhRoom / 100, RhOut = rhOut / 100, Flow = (int)supplyFlow
                        });
                        // The model is looked up by name in the assembly that holds Rs160: "Rs160"
                        // becomes "Zenterel.Recuperators.Models.Rs160". An unknown name throws.
                        Type model = typeof(Zenterel.Recuperators.Models.Rs160).Assembly.GetType("Zenterel.Recuperators.Models." + calcString.Split(';')[0])
                            ?? throw new InvalidOperationException("No Zenterel recuperator " + calcString);
                        var result = ((Zenterel.Recuperators.IRecuperator)Activator.CreateInstance(model, context)).Calculate();
                        // The single overview pressure drop is used for both the supply and
                        // exhaust sides.
                        return new[] { result.Effectiveness.SensibleFreshAir, result.Overview.PressureDrop, result.Overview.PressureDrop };
                    case 6:
                        // All three air states are at 101325 Pa. The wave is W19 only for
                        // RotorWave.W19 and W15 otherwise, purge selects the RightFront purge, and
                        // deltaP is truncated to an int.
                        var rotor = new PriroTor.Calculation(
                            new PriroTor.AirStateData { Temperature = tOut, RelHumidity = rhOut, AtmPressure = 101325 },
                            new PriroTor.AirStateData { VolumeFlowrateStandard = supplyFlow, AtmPressure = 101325 },
                            new PriroTor.AirStateData { VolumeFlowrateStandard = exhaustFlow, Temperature = tRoom, RelHumidity = rhRoom, AtmPressure = 101325 },
                            selection(0), new PriroTor.WaveFoil { WaveType = rotorWave == RotorWave.W19 ? PriroTor.WaveType.W19 : PriroTor.WaveType.W15, FoilType = PriroTor.FoilType.Regenerative, WheelDepth = PriroTor.WheelDepth.Wheel200 },
                            new PriroTor.HousingData { HasHousing = hasHousing, PurgeType = purge ? PriroTor.PurgeType.RightFront : PriroTor.PurgeType.None },
                            (int)deltaP, new PriroTor.PricePassword(), effCorrection);
                        return new[] { rotor.SupplyOutputData.TemperatureEfficiency, rotor.SupplyOutputData.PressureDrop, rotor.ExhaustOutputData.PressureDrop };
                }
                // Reached only for a manufacturer outside 1 to 6, since every case returns or
                // throws.
                throw new ArgumentException("No heat exchanger of manufacturer " + manufacturer);
            };
            double[] data = calculate(flowPressData.ExhaustFlow);
            this.SupplyDryTempEfficiency = data[0];
            this.SupplyPressDrop = data[1];
            this.ExhaustPressDrop = data[2];
            // With supply 1000 and exhaust 800, a second run uses exhaust 1000 and keeps only its
            // efficiency. With equal flows, the first run's result is reused.
            this.BalancedEfficiency = flowPressData.ExhaustFlow == flowPressData.SupplyFlow ? data[0] : calculate(flowPressData.SupplyFlow)[0];

            // Without a heat pump, the two RHP drops keep whatever they held before (0 on a new
            // instance).
            if (string.IsNullOrEmpty(rhpCalcString))
                return;
            // The mode argument is 0 for winter heating and 1 for summer cooling, with R422D as
            // the refrigerant. rhpCalcString must parse as an int.
            var heatPump = QuavaVio.Calculation.CalculateDomektRHP(int.Parse(rhpCalcString), tempHumidData.OutdoorTemp, tempHumidData.OutdoorRh, tempHumidData.RoomTemp, tempHumidData.RoomRh,
                tempHumidData.AirOutParameterValue, flowPressData.SupplyFlow, flowPressData.ExhaustFlow, CalcCoil.States.RefrigerantType.R422D, isWinter ? 0 : 1, 0);
            // The error code is passed out before the coil check, so it is reported even when no
            // condenser came back.
            errorCode = heatPump.ErrorCode;
            if (heatPump.Condenser == null)
                return;
            // In winter the condenser sits in the supply air and the evaporator in the exhaust; in
            // summer they swap. The wet air pressure drop is taken for each.
            this.SupplyAirPressureDropRHP = (isWinter ? heatPump.Condenser : heatPump.Evaporator).FreonResults.CalculatedAirWetPressureDrop;
            this.ExhaustAirPressureDropRHP = (isWinter ? heatPump.Evaporator : heatPump.Condenser).FreonResults.CalculatedAirWetPressureDrop;
            // Only the first compressor model is kept, in the static field for the current season.
            if (isWinter)
                ObrobexAhu._compressorTypeRHPfromDllWinter = heatPump.compressorModel[0];
            else
                ObrobexAhu._compressorTypeRHPfromDllSummer = heatPump.compressorModel[0];
        }
    }
}
