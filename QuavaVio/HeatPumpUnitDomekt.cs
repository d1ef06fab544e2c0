/*
 * Sizes and simulates an air-to-air heat pump for unit sizes 0 to 4, in heating or cooling, by
 * iterating coil and compressor models until they agree. The constructor picks the main compressor
 * or the larger additional one from the selection flag and the supply and exhaust flow ranges. It
 * then runs one mode, and if that mode reports ErrorCode 1 with the main compressor, it switches
 * to the additional one and reruns. SetCompressorModels must run before any mode calculation,
 * since it fills compressorModel and the bilinear table s_da_domekt that WhpComprCalc reads. Each
 * mode alternates root searches for condensing and evaporating temperature, checks the achieved
 * power against the coils' capacity bounds, repeats until the hot-gas temperature settles within
 * 0.5, and then prints a report to the console.
 */
using System;
using System.Linq;

using CalcCoil;
using CalcCoil.Coils.Freon;
using CalCompSCI;


namespace QuavaVio
{
    /// <summary>
    /// SetCompressorModels fills only compressor slot 0 here; slots 1 and 2 are set to empty
    /// strings, which the envelope methods and CompressorCalc treat as absent.
    /// </summary>
    public class HeatPumpUnitDomekt : HeatPumpUnit
    {
        /// <summary>
        /// _workMode 0 runs heating and 1 runs cooling; any other value builds the geometry but
        /// calculates nothing. heatPumpSelected 0 tries the main compressor and falls back to the
        /// additional one, 1 keeps the main one, and 2 uses only the additional one.
        /// </summary>
        internal HeatPumpUnitDomekt(int _ahuSize, UsageData _usageData, int _workMode)
        {
            UsageData = _usageData;

            // With selection 0 or 1 the main compressor is loaded first. A flow outside its range
            // sets ErrorCode 1, which ends construction for selection 1 before CoilGeometry is
            // made and before any mode runs.
            if (UsageData.heatPumpSelected == 0 || UsageData.heatPumpSelected == 1)
            {
                SetCompressorModels(_ahuSize, 0);
                compressorUsed = 1;

                ErrorCode = CheckDefaultFlowrates(_ahuSize);

                if (ErrorCode == 1 && UsageData.heatPumpSelected == 1) return;
            }

            // Reached for selection 2, or for selection 0 when the main compressor's flow range
            // failed. CheckAdditionalFlowrates returns 1 on a pass and 2 on a failure, so a pass
            // leaves ErrorCode at 1 and only 2 stops construction.
            if (UsageData.heatPumpSelected == 2 || (ErrorCode == 1 && UsageData.heatPumpSelected == 0))
            {
                SetCompressorModels(_ahuSize, 1);
                compressorUsed = 2;

                ErrorCode = CheckAdditionalFlowrates(_ahuSize);

                if (ErrorCode == 2) return;
            }

            // Built only once a compressor choice has passed its flow check; the retry paths below
            // reuse it.
            CoilGeometry = new CoilGeometry(0, _ahuSize);

            switch (_workMode)
            {
                case 0:  // Calculation of heating mode
                    Console.WriteLine("Šildymo režimas");
                    Console.WriteLine("\n******************************************************************");
                    CalculateHeatingMode();

                    // ErrorCode 1 here comes from CalculateHeatingMode when the main compressor
                    // under selection 0 delivers under 98% of the target. The compressorUsed test
                    // limits the retry to the first attempt, because ErrorCode is also 1 after a
                    // passed additional-flow check.
                    if (ErrorCode == 1 && compressorUsed == 1)
                    {
                        Console.WriteLine("Pagrindinis siurblys per silpnas.");
                        Console.WriteLine("Bandom su papildomu siurbliu.");

                        SetCompressorModels(_ahuSize, 1);
                        compressorUsed = 2;

                        ErrorCode = CheckAdditionalFlowrates(_ahuSize);

                        // When the flows don't suit the additional compressor, the code clears the
                        // error, pins the selection to 1 and reloads the main compressor. With
                        // selection 1 the heating loop no longer returns on weak compressors; it
                        // lowers the target to the achieved power instead.
                        if (ErrorCode == 2)
                        {
                            ErrorCode = 0;
                            Console.WriteLine("Oro srautas netinkamas papildomam siurbliui.");
                            Console.WriteLine("Skaičiuojam su pagrindiniu siurbliu.");

                            UsageData.heatPumpSelected = 1;

                            SetCompressorModels(_ahuSize, 0);
                            compressorUsed = 1;
                        }

                        // Reruns the whole heating iteration with whichever compressor is now
                        // loaded.
                        CalculateHeatingMode();
                    }
                    break;

                case 1:   // Calculation of cooling mode
                    Console.WriteLine("Aušinimo režimas");
                    Console.WriteLine("\n******************************************************************");
                    CalculateCoolingMode();

                    // Same fallback as in the heating case, driven by ErrorCode 1 from
                    // CalculateCoolingMode.
                    if (ErrorCode == 1 && compressorUsed == 1)
                    {
                        Console.WriteLine("Pagrindinis siurblys per silpnas.");
                        Console.WriteLine("Bandom su papildomu siurbliu.");

                        SetCompressorModels(_ahuSize, 1);
                        compressorUsed = 2;

                        ErrorCode = CheckAdditionalFlowrates(_ahuSize);

                        if (ErrorCode == 2)
                        {
                            ErrorCode = 0;
                            Console.WriteLine("Oro srautas netinkamas papildomam siurbliui.");
                            Console.WriteLine("Skaičiuojam su pagrindiniu siurbliu.");

                            UsageData.heatPumpSelected = 1;

                            SetCompressorModels(_ahuSize, 0);
                            compressorUsed = 1;
                        }

                        CalculateCoolingMode();
                    }
                    break;
            }
        }



        /// <summary>
        /// The condenser warms supply air and the evaporator works on exhaust air. Each pass
        /// brackets the condenser duty, solves the condensing temperature for the target power,
        /// solves the evaporating temperature inside the compressor envelope, compares the
        /// compressors' heat output with the target, and then refreshes the hot-gas temperature.
        /// The loop stops when that refresh changes it by 0.5 or less.
        /// </summary>
        internal override void CalculateHeatingMode()
        {
            // The starting guess is 8 below the exhaust inlet; later passes reuse the last solved
            // value, which bounds the next evaporator search from below at evapTemp - 3.
            evapTemp = UsageData.tAirInExhaust - 8.0;
            hotGasTemp = 80.0;
            double hotGasTempPrev = hotGasTemp;

            do
            {
                // Over-relaxation. On the first pass both values are 80, so nothing changes;
                // later, prev holds the value from before CalculateHotGasTemp, so the step is
                // pushed 15% further. Example: 80 moved to 70 gives 70 + 0.15·(70 − 80) = 68.5.
                hotGasTemp = hotGasTemp + 0.15 * (hotGasTemp - hotGasTempPrev);
                hotGasTempPrev = hotGasTemp;

                // Lowest condenser duty, at a condensing temperature 10 above the supply inlet.
                // Each capacity call rewrites Condenser's air state, so each outlet check must
                // directly follow its own call. If even this duty overshoots the desired supply
                // outlet, ErrorCode 9 is set and the target outlet is raised to what the coil
                // gives, without leaving the loop.
                double minCapacityCond = CondenserCapacityHeating(UsageData.tAirInSupply + 5.0 + 5.0);
                if (Condenser.InputData.AirParametersOut.Temperature.Value > UsageData.tAirOutSupply)
                {
                    ErrorCode = 9;
                    UsageData.tAirOutSupply = Condenser.InputData.AirParametersOut.Temperature.Value;
                }

                // Highest duty, at condensing temperature min(hot gas − 3, 70): hot gas 80 gives
                // 70 and hot gas 65 gives 62. If this cannot reach the desired outlet, ErrorCode
                // 10 is set and the target outlet drops to the reachable value.
                double maxCapacityCond = CondenserCapacityHeating(Math.Min(hotGasTemp - 3.0, 70.0));
                if (Condenser.InputData.AirParametersOut.Temperature.Value < UsageData.tAirOutSupply)
                {
                    ErrorCode = 10;
                    UsageData.tAirOutSupply = Condenser.InputData.AirParametersOut.Temperature.Value;
                }

                // A coarser 2% tolerance applies while the target power is still zero, and 1% once
                // one is known.
                double tol = (pReikalaujama == 0.0) ? 0.02 : 0.01;

                // Condensing temperature is searched from supply inlet + 10 up to min(hot gas − 3,
                // 65). The power for the found temperature is then taken from ResultsTable, and
                // the table is cleared before the next search.
                condTemp = NumMethods.RootFinding(t => CondTempCalcWinter(t),
                                                  UsageData.tAirInSupply + 5.0 + 5.0,  // C_desired + 5 + 5
                                                  Math.Min(hotGasTemp - 3.0, 65.0),    // Max_temp - 3
                                                  tol,
                                                  true);
                pReikalaujama = ResultsTable[condTemp];      // target power always updated to accurate value
                ResultsTable.Clear();

                // The evaporator search window is the compressor envelope at the current condTemp,
                // so condTemp must be solved first. It is narrowed to no lower than 3 below the
                // previous evapTemp and no higher than exhaust inlet − 6.
                t_min = Math.Max(T_evap_min(), evapTemp - 3.0);
                t_max = Math.Min(T_evap_max(), UsageData.tAirInExhaust - 6.0);

                evapTemp = NumMethods.RootFinding(t => EvapTempCalcWinter(t), t_min, t_max, 0.03, false);

                // Heat delivered by the compressors is refrigerating capacity plus electrical
                // input, summed over the slots.
                double actualPower = comprCapacity.Sum() + comprInput.Sum();

                // Example: a target of 5000 with an actual 4800 gives 0.96, below 0.98, so the
                // compressors count as too weak and the coil bound checks are skipped this pass.
                if ((actualPower / pReikalaujama) < 0.98)       // compressors are too weak
                {
                    // Only the automatic selection still on the main compressor stops with
                    // ErrorCode 1, so the constructor can retry with the additional one; any other
                    // case continues at the lower power.
                    if (UsageData.heatPumpSelected == 0 && compressorUsed == 1)
                    {
                        ErrorCode = 1;
                        return;
                    }

                    pReikalaujama = actualPower;  // if compressors are too weak target power equals compressor power
                }
                else if (minCapacityCond > actualPower)         // if condenser is too big
                {
                    ErrorCode = 3;
                    return;
                }
                else if (maxCapacityCond < actualPower)         // if condenser is too small
                {
                    ErrorCode = 4;
                    return;
                }
                else  // compressors calculated within range compressor-power and (+2%) compressor-power
                {
                    // Within range, the condensing temperature is refined upward from its current
                    // value by at most 7, still capped at hot gas − 3 and 65, to 3%. The target is
                    // then recomputed at this final value so the next pass compares against it.
                    condTemp = NumMethods.RootFinding(t => CondTempEvapTempCalc(t),
                                                      condTemp,                                 // just calculated value
                                                      Math.Min(condTemp + 7.0, Math.Min(hotGasTemp - 3.0, 65.0)),  // Maks. slegis 
                                                      0.03,                                     // 3%
                                                      true);
                    pReikalaujama = CondenserCapacityHeating(condTemp);    // must be calculated at final condTemp value
                }

                Console.WriteLine("");
                Console.WriteLine("speed = {0}, t_evap = {1}", speed, evapTemp);
                Console.WriteLine("Q_compr_h = {0}, Q_cond = {1}", comprCapacity.Sum() + comprInput.Sum(), Condenser.UsageDataFreon.CoilCapacity);
                Console.WriteLine("Q_compr_c = {0}, Q_evap = {1}", comprCapacity.Sum(), Evaporator.UsageDataFreon.CoilCapacity);
                Console.WriteLine("refr_flow = {0}", refrFlow.Sum());

                // prev is taken right before the update, so the loop condition sees the change
                // made by CalculateHotGasTemp; the relaxation step at the top then acts on that
                // same change.
                hotGasTempPrev = hotGasTemp;
                CalculateHotGasTemp();
            }
            while (Math.Abs(hotGasTemp - hotGasTempPrev) > 0.5);

            Console.WriteLine("1. Qh = {0}", comprCapacity.Sum() + comprInput.Sum());
            // Heating COP is delivered heat over electrical input: capacity 3000 with input 1000
            // gives (3000 + 1000) / 1000 = 4.
            COP = (comprCapacity.Sum() + comprInput.Sum()) / comprInput.Sum();
            Console.WriteLine("2. COP = {0}", COP);
            Console.WriteLine("3. Temp. efektyvumas ziema = ?");
            Console.WriteLine("4. Tiekiamo oro parametrai:");
            Console.WriteLine("\t4.1. {0} m³/h, {1} m/s;", Condenser.UsageData.AirVolFlowrate, Condenser.FreonResults.AirVelocity);
            Console.WriteLine("\t4.2. {0} kW;", Condenser.UsageData.CoilCapacity);
            Console.WriteLine("\t4.3. Prieš šilumokaitį {0} °C {1} %, po šilumokaičio {2} °C {3} %;"
                    , Condenser.InputData.AirParametersIn.Temperature, Condenser.InputData.AirParametersIn.RelHumidity,
                      Condenser.InputData.AirParametersOut.Temperature, Condenser.InputData.AirParametersOut.RelHumidity);
            Console.WriteLine("\t4.4. Šilumokaičio slėgio nuostoliai {0} Pa;", Condenser.FreonResults.CalculatedAirWetPressureDrop);
            Console.WriteLine("5. Šalinamo oro parametrai:");
            Console.WriteLine("\t5.1. {0} m³/h, {1} m/s;", Evaporator.UsageData.AirVolFlowrate, Evaporator.FreonResults.AirVelocity);
            Console.WriteLine("\t5.2. {0} W;", Evaporator.UsageData.CoilCapacity);
            Console.WriteLine("\t5.3. Prieš šilumokaitį {0} °C {1} %, po šilumokaičio {2} °C {3} %;"
                    , Evaporator.InputData.AirParametersIn.Temperature, Evaporator.InputData.AirParametersIn.RelHumidity,
                      Evaporator.InputData.AirParametersOut.Temperature, Evaporator.InputData.AirParametersOut.RelHumidity);
            Console.WriteLine("\t5.4. Šilumokaičio slėgio nuostoliai {0} Pa;", Evaporator.FreonResults.CalculatedAirWetPressureDrop);
            Console.WriteLine("6. Šaltnešio parametrai:");
            Console.WriteLine("\t6.1. {0};", Evaporator.UsageDataFreon.RefrigerantType);
            Console.WriteLine("\t6.2. {0};", Evaporator.UsageDataFreon.StepsConfiguration);
            Console.WriteLine("\t6.3. {0} kg;", String.Join("+", freonMass.Select(p => p.ToString()).ToArray()));
            Console.WriteLine("\t6.4. Kondensacijos temperatūra {0} °C, išgarinimo temperatūra {1} °C;",
                Evaporator.UsageDataFreon.CondensationTemperature, Evaporator.UsageDataFreon.EvaporationTemperature);
            Console.WriteLine("7. Šilumos siurblio parametrai:");
            Console.WriteLine("\t7.1. Kompresoriaus ir galios reguliavimo tipas;");
            // Counts the non-empty model strings; with the models SetCompressorModels sets here,
            // that count is 1.
            Console.WriteLine("\t7.2. Kompresorių kiekis {0};", compressorModel.Count(s => s != ""));
            // comprInput is scaled by 0.001 to match the kW label.
            Console.WriteLine("\t7.3. Elektrinė galia {0} kW;", 0.001 * comprInput.Sum());
            Console.WriteLine("\t7.4. Įtampa;");
            Console.WriteLine("\t7.5. Didžiausia srovė {0} A;", maxCurrent);
            Console.WriteLine("\n");
        }



        /// <summary>
        /// The evaporator cools supply air and the condenser rejects heat to exhaust air. The pass
        /// structure matches heating with the roles swapped: the evaporating temperature is solved
        /// for the target first, then the condensing temperature. Only the compressors'
        /// refrigerating capacity is compared with the target, and there is no relaxation step on
        /// the hot-gas temperature.
        /// </summary>
        internal override void CalculateCoolingMode()
        {
            // The evaporating guess is 15 below the supply inlet but not under −15; for example,
            // an inlet of 28 gives 13 and an inlet of 0 gives −15.
            evapTemp = Math.Max(UsageData.tAirInSupply - 15.0, -15.0);
            condTemp = UsageData.tAirInExhaust + 5.0 + 5.0;
            hotGasTemp = 80.0;
            double hotGasTempPrev;

            do
            {
                // Smallest evaporator duty, with evaporating temperature 6 under the supply inlet
                // and condensing at min(hot gas − 3, 70). An outlet colder than desired sets
                // ErrorCode 7 and lowers the target outlet to the coil's value.
                double minCapacityEvap = EvaporatorCapacity(UsageData.tAirInSupply - 6.0, Math.Min(hotGasTemp - 3.0, 70.0));
                if (Evaporator.InputData.AirParametersOut.Temperature.Value < UsageData.tAirOutSupply)
                {
                    ErrorCode = 7;
                    UsageData.tAirOutSupply = Evaporator.InputData.AirParametersOut.Temperature.Value;
                }

                // Largest duty, at evaporating −15 and condensing at exhaust inlet + 10. An outlet
                // warmer than desired sets ErrorCode 8 and raises the target outlet to the coil's
                // value.
                double maxCapacityEvap = EvaporatorCapacity(-15.0, UsageData.tAirInExhaust + 5.0 + 5.0);
                if (Evaporator.InputData.AirParametersOut.Temperature.Value > UsageData.tAirOutSupply)
                {
                    ErrorCode = 8;
                    UsageData.tAirOutSupply = Evaporator.InputData.AirParametersOut.Temperature.Value;
                }

                double tol = (pReikalaujama == 0.0) ? 0.02 : 0.01;

                // The evaporating temperature is searched from 3 below its last value up to supply
                // inlet − 7. The evaporator power at the root is then read from ResultsTable and
                // the table is cleared.
                evapTemp = NumMethods.RootFinding(t => EvapTempCalcSummer(t),
                                                  evapTemp - 3.0,
                                                  UsageData.tAirInSupply - 6.0 - 1.0,     // C_desired - 6 - 1
                                                  tol,
                                                  false);

                pReikalaujama = ResultsTable[evapTemp];       // target power always updated to accurate value
                ResultsTable.Clear();

                // The condenser search starts at the larger of the envelope minimum and exhaust
                // inlet + 6, and spans 10 above that. The envelope minimum depends on the evapTemp
                // just solved.
                t_min = Math.Max(T_cond_min(), UsageData.tAirInExhaust + 5.0 + 1.0);
                t_max = Math.Min(T_cond_max() - 10.0, hotGasTemp - 10.0);

                condTemp = NumMethods.RootFinding(t => CondTempCalcSummer(t), t_min, t_min + 10.0, 0.03, true);

                // In cooling only the refrigerating capacity counts, without the compressor input.
                double actualPower = comprCapacity.Sum();

                // Same 98% test as in heating: a target of 2000 with a capacity of 1940 gives 0.97
                // and counts as too weak.
                if ((actualPower / pReikalaujama) < 0.98)     // compressors are too weak
                {
                    if (UsageData.heatPumpSelected == 0 && compressorUsed == 1)
                    {
                        ErrorCode = 1;
                        return;
                    }

                    pReikalaujama = actualPower;  // if compressors are too weak target power equals compressor power
                }
                else if (minCapacityEvap > actualPower)       // if evaporator is too big
                {
                    ErrorCode = 5;
                    return;
                }
                else if (maxCapacityEvap < actualPower)       // if evaporator is too small
                {
                    ErrorCode = 6;
                    return;
                }
                else  // compressors calculated within range compressor-power and (+2%) compressor-power
                {
                    // Refines the evaporating temperature between its current value and supply
                    // inlet − 7 to 3%, then recomputes the target at the final pair of
                    // temperatures.
                    evapTemp = NumMethods.RootFinding(t => EvapTempCondTempCalc(t),
                                                      evapTemp,                                 // just calculated value
                                                      UsageData.tAirInSupply - 6.0 - 1.0,    // C_desired - 6 - 1
                                                      0.03,                                     // 3%
                                                      true);
                    pReikalaujama = EvaporatorCapacity(evapTemp, condTemp);    // must be calculated at final evapTemp value
                }

                Console.WriteLine("");
                Console.WriteLine("speed = {0}, t_evap = {1}", speed, evapTemp);
                Console.WriteLine("Q_compr_h = {0}, Q_cond = {1}", comprCapacity.Sum() + comprInput.Sum(), Condenser.UsageDataFreon.CoilCapacity);
                Console.WriteLine("Q_compr_c = {0}, Q_evap = {1}", comprCapacity.Sum(), Evaporator.UsageDataFreon.CoilCapacity);
                Console.WriteLine("refr_flow = {0}", refrFlow.Sum());

                // As in heating, the loop ends once CalculateHotGasTemp moves the hot-gas
                // temperature by 0.5 or less.
                hotGasTempPrev = hotGasTemp;
                CalculateHotGasTemp();
            }
            while (Math.Abs(hotGasTemp - hotGasTempPrev) > 0.5);

            Console.WriteLine("1. Qh = {0}", comprCapacity.Sum() + comprInput.Sum());
            // Cooling COP uses refrigerating capacity only: 3000 over 1000 gives 3.
            COP = comprCapacity.Sum() / comprInput.Sum();
            Console.WriteLine("2. COP = {0}", COP);
            Console.WriteLine("3. Temp. efektyvumas ziema = ?");
            Console.WriteLine("4. Tiekiamo oro parametrai:");
            Console.WriteLine("\t4.1. {0} m³/h, {1} m/s;", Evaporator.UsageData.AirVolFlowrate, Evaporator.FreonResults.AirVelocity);
            Console.WriteLine("\t4.2. {0} kW;", Evaporator.UsageData.CoilCapacity);
            Console.WriteLine("\t4.3. Prieš šilumokaitį {0} °C {1} %, po šilumokaičio {2} °C {3} %;"
                    , Evaporator.InputData.AirParametersIn.Temperature, Evaporator.InputData.AirParametersIn.RelHumidity,
                      Evaporator.InputData.AirParametersOut.Temperature, Evaporator.InputData.AirParametersOut.RelHumidity);
            Console.WriteLine("\t4.4. Šilumokaičio slėgio nuostoliai {0} Pa;", Evaporator.FreonResults.CalculatedAirWetPressureDrop);
            Console.WriteLine("Garintuvo kodas {0}", Evaporator.FreonResults.CoilNomenclature);
            Console.WriteLine("5. Šalinamo oro parametrai:");
            Console.WriteLine("\t5.1. {0} m³/h, {1} m/s;", Condenser.UsageData.AirVolFlowrate, Condenser.FreonResults.AirVelocity);
            Console.WriteLine("\t5.2. {0} W;", Condenser.UsageData.CoilCapacity);
            Console.WriteLine("\t5.3. Prieš šilumokaitį {0} °C {1} %, po šilumokaičio {2} °C {3} %;"
                    , Condenser.InputData.AirParametersIn.Temperature, Condenser.InputData.AirParametersIn.RelHumidity,
                      Condenser.InputData.AirParametersOut.Temperature, Condenser.InputData.AirParametersOut.RelHumidity);
            Console.WriteLine("\t5.4. Šilumokaičio slėgio nuostoliai {0} Pa;", Condenser.FreonResults.CalculatedAirWetPressureDrop);
            Console.WriteLine("Kondenserio kodas {0}", Condenser.FreonResults.CoilNomenclature);
            Console.WriteLine("6. Šaltnešio parametrai:");
            Console.WriteLine("\t6.1. {0};", Evaporator.UsageDataFreon.RefrigerantType);
            Console.WriteLine("\t6.2. {0};", Evaporator.UsageDataFreon.StepsConfiguration);
            Console.WriteLine("\t6.3. {0} kg;", String.Join("+", freonMass.Select(p => p.ToString()).ToArray()));
            Console.WriteLine("\t6.4. Kondensacijos temperatūra {0} °C, išgarinimo temperatūra {1} °C;",
                Evaporator.UsageDataFreon.CondensationTemperature, Evaporator.UsageDataFreon.EvaporationTemperature);
            Console.WriteLine("7. Šilumos siurblio parametrai:");
            Console.WriteLine("\t7.1. Kompresoriaus ir galios reguliavimo tipas;");
            Console.WriteLine("\t7.2. Kompresorių kiekis {0};", compressorModel.Count(s => s != ""));
            Console.WriteLine("\t7.3. Elektrinė galia {0} kW;", 0.001 * comprInput.Sum());
            Console.WriteLine("\t7.4. Įtampa;");
            Console.WriteLine("\t7.5. Didžiausia srovė {0} A;", maxCurrent);
            Console.WriteLine("\n");
        }



        /// <summary>
        /// A compressor value of 0 loads the main compressor and any other value loads the
        /// additional one. Each case sets slot 0's model, rebuilds s_da_domekt, clears slots 1 and
        /// 2, and sets the current limit and refrigerant mass shown in the report.
        /// </summary>
        internal override void SetCompressorModels(int ahuSize, int compressor)
        {
            // 0 - Main, 1- Additional
            if (compressor == 0)
            {
                switch (ahuSize)
                {
                    case 0:  // Domekt-400V
                        compressorModel[0] = "WHP00930BSV";
                        // The alglib arguments give an evaporating grid of 9 points, a condensing
                        // grid of 5 points and 3 values per node. WhpComprCalc reads those values
                        // back as capacity, input and flow.
                        alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp00930, 3, out s_da_domekt);
                        compressorModel[1] = "";
                        compressorModel[2] = "";
                        maxCurrent = 1.2;
                        freonMass = HeatPumpsDB.domekt_400freon;
                        break;

                    case 1:  // Domekt-600V
                        compressorModel[0] = "WHP01900BSV";
                        alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp01900, 3, out s_da_domekt);
                        compressorModel[1] = "";
                        compressorModel[2] = "";
                        maxCurrent = 2.3;
                        freonMass = HeatPumpsDB.domekt_600freon;
                        break;

                    case 2:  // Domekt-800V
                        compressorModel[0] = "WHP02830BSV";
                        alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp02830, 3, out s_da_domekt);
                        compressorModel[1] = "";
                        compressorModel[2] = "";
                        maxCurrent = 3.2;
                        freonMass = HeatPumpsDB.domekt_800freon;
                        break;

                    case 3:  // Domekt-1300V
                        compressorModel[0] = "WHP03970BSV";
                        alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp03970, 3, out s_da_domekt);
                        compressorModel[1] = "";
                        compressorModel[2] = "";
                        maxCurrent = 4.5;
                        freonMass = HeatPumpsDB.domekt_1300freon;
                        break;
                        
                    case 4:  // Domekt-1500V
                        compressorModel[0] = "WHP05100BSV";
                        alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp05100, 3, out s_da_domekt);
                        compressorModel[1] = "";
                        compressorModel[2] = "";
                        maxCurrent = 6.2;
                        freonMass = HeatPumpsDB.domekt_1500freon;
                        break;
                }
            }
            else
            {
                // Each additional choice for sizes 0 to 3 uses the model, table and current of the
                // next size's main choice but keeps its own size's freon mass. There is no case 4,
                // so size 4 leaves the earlier settings in place; CheckAdditionalFlowrates rejects
                // size 4 in any case.
                switch (ahuSize)
                {
                    case 0:  // Domekt-400V                        
                        compressorModel[0] = "WHP01900BSV";
                        alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp01900, 3, out s_da_domekt);
                        compressorModel[1] = "";
                        compressorModel[2] = "";
                        maxCurrent = 2.3;
                        freonMass = HeatPumpsDB.domekt_400freon;
                        break;

                    case 1:  // Domekt-600V                        
                        compressorModel[0] = "WHP02830BSV";
                        alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp02830, 3, out s_da_domekt);
                        compressorModel[1] = "";
                        compressorModel[2] = "";
                        maxCurrent = 3.2;
                        freonMass = HeatPumpsDB.domekt_600freon;
                        break;

                    case 2:  // Domekt-800V                        
                        compressorModel[0] = "WHP03970BSV";
                        alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp03970, 3, out s_da_domekt);
                        compressorModel[1] = "";
                        compressorModel[2] = "";
                        maxCurrent = 4.5;
                        freonMass = HeatPumpsDB.domekt_800freon;
                        break;

                    case 3:  // Domekt-1300V                        
                        compressorModel[0] = "WHP05100BSV";
                        alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp05100, 3, out s_da_domekt);
                        compressorModel[1] = "";
                        compressorModel[2] = "";
                        maxCurrent = 6.2;
                        freonMass = HeatPumpsDB.domekt_1300freon;
                        break;
                }
            }

        }



        /// <summary>
        /// An empty model yields zero capacity, input and flow and leaves current untouched. For
        /// any other model only evap_temp and cond_temp are used: voltage, frequency, phases,
        /// refrigerant, subcooling, superheat and speed do not affect the result, and current is
        /// never written.
        /// </summary>
        internal override void CompressorCalc(string model, double voltage, double net_frequency, int phases, int ref_type,
                                              double evap_temp, double cond_temp, double subcool, double superheat, double speed,
                                              ref double capacity, ref double input, ref double current, ref double flow)
        {
            if (model == String.Empty)
            {
                capacity = 0.0;
                input = 0.0;
                flow = 0.0;

                return;
            }

            WhpComprCalc(evap_temp, cond_temp, ref capacity, ref input, ref flow);
        }



        /// <summary>
        /// Both the supply and exhaust flows must lie within the size's inclusive range; the method
        /// returns 0 on a pass and 1 on a failure. Example: size 1 with supply 650 and exhaust 280
        /// fails the 300 minimum and returns 1. A size outside 0–4 keeps result true and returns 0.
        /// </summary>
        internal override int CheckDefaultFlowrates(int ahuSize)
        {
            bool result = true;

            switch (ahuSize)
            {
                case 0:
                    result = (UsageData.airVolumeFlowRateSupply <= 430.0 && UsageData.airVolumeFlowRateExhaust <= 430.0);
                    result &= (UsageData.airVolumeFlowRateSupply >= 150.0 && UsageData.airVolumeFlowRateExhaust >= 150.0);
                    break;

                case 1:
                    result = (UsageData.airVolumeFlowRateSupply <= 700.0 && UsageData.airVolumeFlowRateExhaust <= 700.0);
                    result &= (UsageData.airVolumeFlowRateSupply >= 300.0 && UsageData.airVolumeFlowRateExhaust >= 300.0);
                    break;

                case 2:
                    result = (UsageData.airVolumeFlowRateSupply <= 1000.0 && UsageData.airVolumeFlowRateExhaust <= 1000.0);
                    result &= (UsageData.airVolumeFlowRateSupply >= 400.0 && UsageData.airVolumeFlowRateExhaust >= 400.0);
                    break;

                case 3:
                    result = (UsageData.airVolumeFlowRateSupply <= 1300.0 && UsageData.airVolumeFlowRateExhaust <= 1300.0);
                    result &= (UsageData.airVolumeFlowRateSupply >= 600.0 && UsageData.airVolumeFlowRateExhaust >= 600.0);
                    break;

                case 4:
                    result = (UsageData.airVolumeFlowRateSupply <= 1700.0 && UsageData.airVolumeFlowRateExhaust <= 1700.0);
                    result &= (UsageData.airVolumeFlowRateSupply >= 800.0 && UsageData.airVolumeFlowRateExhaust >= 800.0);
                    break;
                   
            }

            return (result == true) ? 0 : 1;
        }



        /// <summary>
        /// Same test with the additional compressor's ranges, but coded 1 for a pass and 2 for a
        /// failure, matching the constructor's checks against 2. Size 4 always fails, and a size
        /// outside 0–4 passes.
        /// </summary>
        internal override int CheckAdditionalFlowrates(int ahuSize)
        {
            bool result = true;

            switch (ahuSize)
            {
                case 0:
                    result = (UsageData.airVolumeFlowRateSupply <= 450.0 && UsageData.airVolumeFlowRateExhaust <= 450.0);
                    result &= (UsageData.airVolumeFlowRateSupply >= 250.0 && UsageData.airVolumeFlowRateExhaust >= 250.0);
                    break;

                case 1:
                    result = (UsageData.airVolumeFlowRateSupply <= 700.0 && UsageData.airVolumeFlowRateExhaust <= 700.0);
                    result &= (UsageData.airVolumeFlowRateSupply >= 400.0 && UsageData.airVolumeFlowRateExhaust >= 400.0);
                    break;

                case 2:
                    result = (UsageData.airVolumeFlowRateSupply <= 1000.0 && UsageData.airVolumeFlowRateExhaust <= 1000.0);
                    result &= (UsageData.airVolumeFlowRateSupply >= 600.0 && UsageData.airVolumeFlowRateExhaust >= 600.0);
                    break;

                case 3:
                    result = (UsageData.airVolumeFlowRateSupply <= 1300.0 && UsageData.airVolumeFlowRateExhaust <= 1300.0);
                    result &= (UsageData.airVolumeFlowRateSupply >= 800.0 && UsageData.airVolumeFlowRateExhaust >= 800.0);
                    break;

                case 4:
                    result = false;
                    break;
            }

            return (result == true) ? 1 : 2;
        }



        /// <summary>
        /// Lowest allowed evaporating temperature at the current condTemp. Each filled slot applies
        /// its model's envelope, empty slots give −30, which no envelope goes below, and the
        /// largest value is rounded up. Example: condTemp 65 with a model outside the named pair
        /// gives max(−30, −17.8, −22.5) = −17.8, returned as −17.
        /// </summary>
        internal override double T_evap_min()
        {
            double[] temp = new double[3];

            for (int i = 0; i <= 2; i++)
            {
                if (compressorModel[i] == String.Empty)
                {
                    temp[i] = -30.0;
                }
                else if (compressorModel[i] == "WHP00930BSV" || compressorModel[i] == "WHP01900BSV")
                {
                    temp[i] = Math.Max(-25.0, Math.Max((condTemp - 97.0) / 1.8, 2.0 * condTemp - 155.0));
                }
                else
                {
                    temp[i] = Math.Max(-30.0, Math.Max((condTemp - 97.0) / 1.8, 1.5 * condTemp - 120.0));
                }
            }

            return Math.Ceiling(temp.Max());
        }



        /// <summary>
        /// Highest evaporating temperature: 25, or condTemp if lower, for each filled slot. The
        /// minimum is rounded down, so condTemp 18.4 gives 18.
        /// </summary>
        internal override double T_evap_max()
        {
            double[] temp = new double[3];

            for (int i = 0; i <= 2; i++)
            {
                if (compressorModel[i] == String.Empty)
                {
                    temp[i] = 25.0;
                }
                else
                {
                    temp[i] = Math.Min(25.0, condTemp);
                }
            }

            return Math.Floor(temp.Min());
        }



        /// <summary>
        /// Lowest condensing temperature: at least 10 and not below evapTemp, rounded up, so
        /// evapTemp 12.3 gives 13.
        /// </summary>
        internal override double T_cond_min()
        {
            double[] temp = new double[3];

            for (int i = 0; i <= 2; i++)
            {
                if (compressorModel[i] == String.Empty)
                {
                    temp[i] = 10.0;
                }
                else
                {
                    temp[i] = Math.Max(10.0, evapTemp);
                }                
            }

            return Math.Ceiling(temp.Max());
        }



        /// <summary>
        /// Highest condensing temperature at the current evapTemp, rounded down. At evapTemp 0 the
        /// named pair gives min(80, 97, 77.5) = 77.5, returned as 77, while other models give
        /// min(80, 97, 80) = 80. The cooling mode subtracts 10 from this for t_max.
        /// </summary>
        internal override double T_cond_max()
        {
            double[] temp = new double[3];

            for (int i = 0; i <= 2; i++)
            {
                if (compressorModel[i] == String.Empty)
                {
                    temp[i] = 80.0;
                }
                else if (compressorModel[i] == "WHP00930BSV" || compressorModel[i] == "WHP01900BSV")
                {
                    temp[i] = Math.Min(80.0, Math.Min(1.8 * evapTemp + 97.0, 0.5 * evapTemp + 77.5));
                }
                else
                {
                    temp[i] = Math.Min(80.0, Math.Min(1.8 * evapTemp + 97.0, (evapTemp + 120.0) / 1.5));
                }
            }

            return Math.Floor(temp.Min());            
        }



        /// <summary>
        /// Evaluates the bilinear table built by SetCompressorModels at (evap_temp, cond_temp), so
        /// that method must have run first. Flow is divided by 3600, so 36 per hour becomes 0.01
        /// per second.
        /// </summary>
        private void WhpComprCalc(double evap_temp, double cond_temp, ref double capacity, ref double input, ref double flow)
        {
            double[] outData;
            alglib.spline2dcalcv(s_da_domekt, evap_temp, cond_temp, out outData);

            capacity = outData[0];          // cooling capacity
            input = outData[1];             // compressor power
            flow = outData[2] / 3600.0;     // flow rate per second
        }
    }
}
