/*
 * Sizes a heat pump with one to three compressors for a given air-handling unit size and prints
 * its operating point. It runs in heating mode, with the condenser on the supply air and the
 * evaporator on the exhaust air, or in cooling mode, with those roles swapped. The constructor
 * stores the usage data, picks the compressor set and speed range, rejects out-of-band airflows,
 * builds the coil geometry and then runs one mode. Each mode nests two loops: an outer loop
 * relaxes the hot-gas temperature until a pass moves it by no more than 0.5, and an inner loop
 * adjusts speed and the evaporating or condensing temperature until compressor output is within 3
 * % of the required capacity. The fields evapTemp, condTemp, speed, hotGasTemp, pReikalaujama and
 * the compressor result arrays carry state between steps, and the envelope limits read the current
 * evapTemp or condTemp, so those must be set before a bound that depends on them is asked for.
 */
using System;
using System.Linq;
using CalcCoil.Coils;
using CalcCoil.States;
using CalCompSCI;
using CalcCoil;

namespace QuavaVio
{
    /// <summary>
    /// Saldymo/šildymo ritinėlis-šilumos siurblys
    /// </summary>
    public class HeatPumpUnitVerso : HeatPumpUnit
    {
        /// <summary> Konstruktorius
        /// </summary>
        internal HeatPumpUnitVerso(int _ahuSize, UsageData _usageData, int _workMode)
        {
            // UsageData must be assigned first, because CheckDefaultFlowrates and both mode
            // calculations read airflows and air temperatures from it.
            UsageData = _usageData;

            // nustatomi kompresoriaus ir trikompresoriaus modeliai
            SetCompressorModels(_ahuSize, 0);

            // patikriname ar pakankami debitai
            ErrorCode = CheckDefaultFlowrates(_ahuSize);
            // If either airflow is outside the size's band, the constructor stops here with
            // ErrorCode 1. CoilGeometry stays unset and no mode is calculated.
            if (ErrorCode == 1)
            {
                return;
            }

            // sudaromas geometrijos obj
            CoilGeometry = new CoilGeometry(1, _ahuSize);

            // Only 0 (heating) and 1 (cooling) start a calculation. Any other work mode leaves the
            // object with geometry but without results, COP or printout.
            switch (_workMode)
            {
                // šildymo režimas
                case 0:
                    Console.WriteLine("Šildymo režimas");
                    Console.WriteLine("\n******************************************************************");
                    CalculateHeatingMode();
                    break;
                // aušinimo režimas
                case 1:
                    Console.WriteLine("Aušinimo režimas");
                    Console.WriteLine("\n******************************************************************");
                    CalculateCoolingMode();
                    break;
            }
        }

        /// <summary>
        /// Metodas verso įrenginio skaičiavimui žiemos režimu
        /// </summary>
        internal override void CalculateHeatingMode()
        {
            // Starting guesses: evaporating temperature 8 K below the exhaust inlet air (22 °C
            // exhaust gives 14 °C), hot gas 80 °C and the compressor at full speed.
            evapTemp = UsageData.tAirInExhaust - 8;    //prielaida evap_t = Tout - 8
            hotGasTemp = 80;                                                                  // hot_gas prielaida 80 °C
            speed = max_speed;

            // Holding the previous hot-gas value lets each outer pass extrapolate. The first pass
            // adds 0.15 × 0 and keeps 80 °C. If CalculateHotGasTemp then moves it from 80 to 84,
            // the next pass adds 0.15 × 4 and starts from 84.6.
            double last_hot_gas_temp = hotGasTemp;

            // skaičiavimai kartojami kol bus pasiektas tikslumas
            do
            {
                // išeinančių į kondenserį dujų temperatūros korekcija
                hotGasTemp += 0.15 * (hotGasTemp - last_hot_gas_temp); // padidiname karšto garo temperatūrą
                last_hot_gas_temp = hotGasTemp;

                // šiluminės galios skaičiavimas prie nurodyto debito ir skirtingų temperatūrų režimų
                double Q_cond_max = CondenserCapacityHeating(UsageData.tAirInSupply + 5 + 5);
                // Condenser capacity at a condensing temperature 10 K above the supply inlet air.
                // The outlet read just below is the one this call left in Condenser, and the next
                // call overwrites it, so each check must stay directly after its own call.
                if (Condenser.InputData.AirParametersOut.Temperature.Value > UsageData.tAirOutSupply)
                {
                    // Even this low condensing temperature heats the air above the target, so
                    // ErrorCode 9 is recorded. The calculation continues with the target raised to
                    // that outlet.
                    ErrorCode = 9;
                    UsageData.tAirOutSupply = Condenser.InputData.AirParametersOut.Temperature.Value;        // koreguojam tiekiamo oro temperatūrą pagal kaitintuvo galią
                }

                // Upper evaluation point: hot gas minus 3 K, capped at 70 °C. Hot gas 80 gives 70;
                // hot gas 71 gives 68.
                double Q_cond_min = CondenserCapacityHeating(Math.Min(hotGasTemp - 3, 70));
                if (Condenser.InputData.AirParametersOut.Temperature.Value < UsageData.tAirOutSupply)
                {
                    // The target is above what the condenser reaches at the upper point, so
                    // ErrorCode 10 is set and the target is lowered to that outlet. After both
                    // checks the target is never above the upper-point outlet.
                    ErrorCode = 10;
                    UsageData.tAirOutSupply = Condenser.InputData.AirParametersOut.Temperature.Value;         // koreguojam tiekiamo oro temperatūrą pagal kaitintuvo galią
                }

                // Sets the condensing-search tolerance: 0.02 while pReikalaujama is exactly zero
                // and 0.01 once it holds a capacity. Because of Math.Abs, only an exact zero
                // selects the looser value.
                double accuracy = Math.Abs(pReikalaujama);
                if (accuracy == 0) accuracy = 0.02;
                else accuracy = 0.01;

                // Searches for the condensing temperature between supply inlet + 10 K and hot gas
                // − 3 K capped at 65 °C. Throughout the file, condensing and speed searches pass
                // true as the last argument and evaporating searches pass false.
                condTemp = CalcCoil.NumMethods.RootFinding(t => CondTempCalcWinter(t), UsageData.tAirInSupply + 5 + 5, Math.Min(hotGasTemp - 3, 65), accuracy, true);
                // The required heating capacity is read from ResultsTable under the exact root
                // returned, so the search callback must have stored an entry at that temperature.
                // Clearing right after keeps one search's entries out of the next lookup.
                pReikalaujama = ResultsTable[condTemp];                                                // pašiluminė galia
                ResultsTable.Clear();

                // The evaporating window is never more than 3 K below the current guess and tops
                // out 6 K below the exhaust inlet air. It is also clipped by the envelope, which
                // is evaluated at the condTemp just found. Exhaust 20 °C with a 12 °C guess gives
                // at most [9, 14].
                t_min = Math.Max(T_evap_min(), evapTemp - 3);
                t_max = Math.Min(T_evap_max(), UsageData.tAirInExhaust - 6);
                // Uses a coarser 0.03 tolerance here. Once the speed is settled, the inner loop
                // refines evapTemp to 0.01.
                evapTemp = CalcCoil.NumMethods.RootFinding(t => EvapTempCalcWinter(t), t_min, t_max, 0.03, false);

                // Inner loop: repeats speed choice and temperature updates until delivered heat is
                // within 3 % of pReikalaujama. Delivered heat is the compressors' capacity plus
                // electrical input, the heat the condenser must reject.
                do
                {
                    // kompresorių galios apskaičiavimas esant mažiausiam ir didžiausiam greičiui
                    CompressorCalc(compressorModel[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, min_speed, ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                    // Slots 1 and 2 are always called with 400, 50 and speed 0, so only slot 0's
                    // speed differs between the minimum and maximum evaluations. Empty slots
                    // return zeros and add nothing to the sums.
                    CompressorCalc(compressorModel[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                    CompressorCalc(compressorModel[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]);
                    // Heat rejected at minimum speed is capacity plus input over all slots. For
                    // example, 6000 W + 1800 W gives 7800 W.
                    double Qh_min = comprCapacity.Sum() + comprInput.Sum();

                    // Repeats the evaluation at max_speed. These calls overwrite the shared
                    // arrays, so Qh_min must be summed before them.
                    CompressorCalc(compressorModel[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, max_speed, ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                    CompressorCalc(compressorModel[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                    CompressorCalc(compressorModel[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]);
                    double Qh_max = comprCapacity.Sum() + comprInput.Sum();



                    // jeigu reikalinga galia yra mažesnė nei minimali siurblio galia esant mažiausiam greičiui
                    if (Qh_min > pReikalaujama)
                    {
                        // Demand is below minimum-speed output, so speed is pinned to min_speed.
                        // The condensing temperature is moved instead, and the demand is re-read
                        // from the table the search filled.
                        speed = min_speed;

                        // surandama kondensavimosi temperatūra pagal pajėgumą esant maž. greičiui
                        // ir ribojimą l dėl hot_gas_temp
                        t_min = Math.Max(T_cond_min(), UsageData.tAirInSupply + 5 + 1);
                        // The window is at least 6 K above the supply inlet and the envelope
                        // minimum, and at most hot gas − 3 K and the envelope maximum. T_cond_min
                        // and T_cond_max both read the current evapTemp.
                        t_max = Math.Min(T_cond_max(), hotGasTemp - 3);
                        condTemp = CalcCoil.NumMethods.RootFinding(t => CondTempCalcWinterBad(t), t_min, t_max, 0.03, true);
                        pReikalaujama = ResultsTable[condTemp]; // naujos pašiluminės
                        ResultsTable.Clear();
                    }
                    // jeigu reikalinga galia didesnė nei gali padengti šiluminis siurblys esant didž. greičiui
                    // - reikia naudotis elektriniu šildikliu
                    else if (Qh_max < pReikalaujama)
                    {
                        // Demand exceeds full-speed output, so speed is pinned to max_speed. The
                        // same condensing search gives the achievable demand, which is re-read
                        // from the table.
                        speed = max_speed;

                        // surandama kondensavimosi temperatūra pagal pajėgumą esant didž. greičiui
                        // ir ribojimą dėl hot_gas_temp
                        t_min = Math.Max(T_cond_min(), UsageData.tAirInSupply + 5 + 1);
                        t_max = Math.Min(T_cond_max(), hotGasTemp - 3);
                        condTemp = CalcCoil.NumMethods.RootFinding(t => CondTempCalcWinterBad(t), t_min, t_max, 0.03, true);
                        pReikalaujama = ResultsTable[condTemp]; // naujos pašiluminės
                        ResultsTable.Clear();
                    }
                    // kitu atveju, surandamas tinkamas greitis
                    else
                    {
                        // darbinio greičio tikrinimas
                        if (Q_cond_max > Qh_max)                                        // jeigu šiluminis siurblys generuoja galią, didesnę nei leidžia 100% EH kaitintuvo galia
                        {
                            // Sets ErrorCode 3 when condenser capacity at the lower evaluation
                            // point exceeds full-speed output. The method returns here, leaving
                            // COP unset and skipping the summary.
                            ErrorCode = 3;
                            return;
                        }
                        else if (Q_cond_min < Qh_min)                                   // jeigu šiluminis siurblys generuoja galią, mažesnę nei leidžia minimali 100% EH kaitintuvo galia
                        {
                            // Sets ErrorCode 4 when condenser capacity at the upper evaluation
                            // point is below minimum-speed output. This is also an early return
                            // without COP or summary.
                            ErrorCode = 4;
                            return;
                        }
                        else                                                            // jeigu 100% EH kaitintuvas leidžia generuoti didesnę galią nei pasiekiama šilumos siurblio 
                        {
                            // Reached only when Qh_min ≤ pReikalaujama ≤ Qh_max. The speed root is
                            // bracketed by the model's speed range and found to 0.01.
                            speed = NumMethods.RootFinding(s => SpeedCalcWinter(s), min_speed, max_speed, 0.01, true);  // tikslus kompresoriaus greičio apskaičiavimas

                        }
                    }

                    // 1) evaporacijos t apskaičiavimas
                    t_min = Math.Max(T_evap_min(), evapTemp - 3);
                    // Recomputes the evaporating window with the settled speed and condensing
                    // temperature, using the same rules as before the loop but with a finer
                    // tolerance.
                    t_max = Math.Min(T_evap_max(), UsageData.tAirInExhaust - 6);
                    evapTemp = CalcCoil.NumMethods.RootFinding(t => EvapTempCalcWinter(t), t_min, t_max, 0.01, false);

                    // Final compressor evaluation at the chosen speed. These array values drive
                    // both the trace below and the loop's 3 % test.
                    CompressorCalc(compressorModel[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, speed, ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                    CompressorCalc(compressorModel[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                    CompressorCalc(compressorModel[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]);

                    Console.WriteLine("");
                    // Per-iteration console trace, printing compressor-side heat next to the coil
                    // capacities so convergence can be followed.
                    Console.WriteLine("speed = {0}, t_evap = {1}", speed, evapTemp);
                    Console.WriteLine("Q_compr_h = {0}, Q_cond = {1}", (comprCapacity.Sum() + comprInput.Sum()), Condenser.UsageDataFreon.CoilCapacity);
                    Console.WriteLine("Q_compr_c = {0}, Q_evap = {1}", comprCapacity.Sum(), Evaporator.UsageDataFreon.CoilCapacity);
                    Console.WriteLine("refr_flow = {0}", refrFlow.Sum());

                } while (Math.Abs((comprCapacity.Sum() + comprInput.Sum() - pReikalaujama) / pReikalaujama) > 0.03);
                // kai galia įrenginio su 3% tikslumu atitinka reikalaujamą

                last_hot_gas_temp = hotGasTemp;
                // pašildymo lygio apskaičiavimas
                CalculateHotGasTemp();

                Console.WriteLine("******************************************************************\n");

            } while (Math.Abs(hotGasTemp - last_hot_gas_temp) > 0.5);

            // fiksuojami parametrai
            Console.WriteLine($"1. Qh = {comprCapacity.Sum() + comprInput.Sum()}");
            // Heating COP is delivered heat divided by electrical input from the last evaluation.
            // For example, 12000 W over 3000 W gives 4.
            COP = (comprCapacity.Sum() + comprInput.Sum()) / comprInput.Sum();
            Console.WriteLine($"2. COP = {COP}");
            Console.WriteLine("3. Temp. efektyvumas ziema = ?");

            // In heating mode the supply-air section describes the condenser; the cooling method
            // prints the evaporator here instead.
            Console.WriteLine("4. Tiekiamo oro parametrai:");
            Console.WriteLine($"\t4.1. {Condenser.UsageData.AirVolFlowrate} m³/h, {Condenser.FreonResults.AirVelocity} m/s;");
            Console.WriteLine($"\t4.2. {Condenser.UsageData.CoilCapacity} kW;");
            Console.WriteLine($"\t4.3. Prieš šilumokaitį {Condenser.InputData.AirParametersIn.Temperature} °C {Condenser.InputData.AirParametersIn.RelHumidity} %, po šilumokaičio {Condenser.InputData.AirParametersOut.Temperature} °C {Condenser.InputData.AirParametersOut.RelHumidity} %;");
            Console.WriteLine($"\t4.4. Šilumokaičio slėgio nuostoliai {Condenser.FreonResults.CalculatedAirWetPressureDrop} Pa;");
            Console.WriteLine($"Kondenserio kodas {Condenser.FreonResults.CoilNomenclature}");

            // The exhaust-air section describes the evaporator, whose air passes the heat source
            // in heating mode.
            Console.WriteLine("5. Šalinamo oro parametrai:");
            Console.WriteLine($"\t5.1. {Evaporator.UsageData.AirVolFlowrate} m³/h, {Evaporator.FreonResults.AirVelocity} m/s;");
            Console.WriteLine($"\t5.2. {Evaporator.UsageData.CoilCapacity} W;");
            Console.WriteLine($"\t5.3. Prieš šilumokaitį {Evaporator.InputData.AirParametersIn.Temperature} °C {Evaporator.InputData.AirParametersIn.RelHumidity} %, po šilumokaičio {Evaporator.InputData.AirParametersOut.Temperature} °C {Evaporator.InputData.AirParametersOut.RelHumidity} %;");
            Console.WriteLine($"\t5.4. Šilumokaičio slėgio nuostoliai {Evaporator.FreonResults.CalculatedAirWetPressureDrop} Pa;");
            Console.WriteLine($"Išgarintojo kodas {Evaporator.FreonResults.CoilNomenclature}");
            Console.WriteLine($"Išgarintojo kodas {Evaporator.FreonResults.DistributorCode}");

            // The refrigerant section reads its data from the evaporator's freon usage data.
            Console.WriteLine("6. Šaltnešio parametrai:");
            Console.WriteLine($"\t6.1. {Evaporator.UsageDataFreon.RefrigerantType};");
            Console.WriteLine($"\t6.2. {Evaporator.UsageDataFreon.StepsConfiguration};");
            // Joins the per-circuit charges with '+': a freonMass of {2.5, 3} prints as 2.5+3 kg.
            Console.WriteLine($"\t6.3. {string.Join("+", freonMass.Select(p => p.ToString()).ToArray())} kg;");
            Console.WriteLine($"\t6.4. Kondensacijos temperatūra {Evaporator.UsageDataFreon.CondensationTemperature} °C, išgarinimo temperatūra {Evaporator.UsageDataFreon.EvaporationTemperature} °C;");

            Console.WriteLine("7. Šilumos siurblio parametrai:");
            Console.WriteLine($"\t7.1. Kompresoriaus ir galios reguliavimo tipas;");
            // Counts non-empty model slots, so first-family size 5 prints 2 and size 8 prints 3.
            Console.WriteLine($"\t7.2. Kompresorių kiekis {compressorModel.Count(s => s != "")};");
            // Converts input from W to kW: 3000 gives 3.
            Console.WriteLine($"\t7.3. Elektrinė galia {0.001 * comprInput.Sum()} kW;");
            Console.WriteLine($"\t7.4. Įtampa;");
            // maxCurrent is the fixed per-size figure from SetCompressorModels, not a value
            // computed by the compressor calls.
            Console.WriteLine($"\t7.5. Didžiausia srovė {maxCurrent} A;");

            Console.WriteLine("\n");
        }

        /// <summary>
        /// Metodas verso įrenginio skaičiavimui vasaros režimu
        /// </summary>
        internal override void CalculateCoolingMode()
        {
            // Starting evaporating temperature is 15 K below the supply inlet air, floored at −15
            // °C. A 30 °C inlet gives 15 °C, 5 °C gives −10 °C, and −5 °C is clamped to −15 °C.
            evapTemp = Math.Max((UsageData.tAirInSupply - 15), -15); // prielaida
            // Starting condensing temperature is 10 K above the exhaust inlet air, which receives
            // the rejected heat in this mode.
            condTemp = UsageData.tAirInExhaust + 5 + 5;              // prielaida
            hotGasTemp = 80;                                         // hot_gas prielaida 80 °C
            // Speed starts mid-range: 18 to 240 gives 129, and the default 60 to 360 gives 210.
            speed = 0.5 * (min_speed + max_speed);

            // Uses the same hot-gas extrapolation as heating: each pass adds 15 % of the previous
            // pass's change.
            double last_hot_gas_temp = hotGasTemp;

            // skaičiavimai kartojami kol bus pasiektas tikslumas
            do
            {
                // išeinančių į kondenserį dujų temperatūros korekcija
                hotGasTemp += 0.15 * (hotGasTemp - last_hot_gas_temp); // padidiname karšto garo temperatūrą
                last_hot_gas_temp = hotGasTemp;

                // šiluminės galios skaičiavimas prie nurodyto debito ir skirtingų temperatūrų režimų
                double Q_evap_max = EvaporatorCapacity(UsageData.tAirInSupply - 6, Math.Min(hotGasTemp - 3, 70));
                // Evaporator outlet at supply inlet − 6 K evaporating and hot gas − 3 K (at most
                // 70 °C) condensing. If that outlet is colder than the target, ErrorCode 7 is set,
                // the target is lowered to it, and the calculation goes on.
                if (Evaporator.InputData.AirParametersOut.Temperature.Value < UsageData.tAirOutSupply)
                {
                    ErrorCode = 7;
                    UsageData.tAirOutSupply = Evaporator.InputData.AirParametersOut.Temperature.Value;          // koreguojam tiekiamo oro temperatūrą pagal šaldytuvo galią
                }

                double Q_evap_min = EvaporatorCapacity(-15, UsageData.tAirInExhaust + 5 + 5);
                // Second point: −15 °C evaporating and exhaust inlet + 10 K condensing. An outlet
                // warmer than the target sets ErrorCode 8 and raises the target, so afterwards the
                // target is never colder than this outlet.
                if (Evaporator.InputData.AirParametersOut.Temperature.Value > UsageData.tAirOutSupply)
                {
                    ErrorCode = 8;
                    UsageData.tAirOutSupply = Evaporator.InputData.AirParametersOut.Temperature.Value;          // koreguojam tiekiamo oro temperatūrą pagal šaldytuvo galią
                }

                // Same tolerance rule as heating. The retry branch below resets pReikalaujama to
                // 0, which brings back the 0.02 tolerance on the next pass.
                double accuracy = Math.Abs(pReikalaujama);
                if (accuracy == 0) accuracy = 0.02;
                else accuracy = 0.01;

                // Searches for the evaporating temperature from 3 K below the current guess up to
                // 7 K below the supply inlet. The table entry at the returned root becomes the
                // required cooling capacity.
                evapTemp = CalcCoil.NumMethods.RootFinding(t => EvapTempCalcSummer(t), evapTemp - 3, UsageData.tAirInSupply - 6 - 1, accuracy, false);
                pReikalaujama = ResultsTable[evapTemp];                                                 // pašaldymo galia
                ResultsTable.Clear();

                // Condensing window: at least 6 K above the exhaust inlet air, at most hot gas − 3
                // K, and within the envelope at the evapTemp just solved.
                t_min = Math.Max(T_cond_min(), UsageData.tAirInExhaust + 5 + 1);
                t_max = Math.Min(T_cond_max(), hotGasTemp - 3);

                // Heat the condenser can absorb at the lowest allowed condensing temperature. The
                // check below compares it with the compressors' heat rejection there.
                double p_heating_coil_min = CondenserCapacityCooling(t_min); // EH galia kai kondensacijos t = t_min;
                double p_heating_coil_max = CondenserCapacityCooling(t_max); // EH galia kai kondensacijos t = t_max;


                // Compressor heat rejection (capacity plus input) at the current speed and the
                // bottom of the condensing window.
                CompressorCalc(compressorModel[0], 0, 0, 3, 2, evapTemp, t_min, 5, 6, speed, ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                CompressorCalc(compressorModel[1], 400, 50, 3, 2, evapTemp, t_min, 5, 6, 0, ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                CompressorCalc(compressorModel[2], 400, 50, 3, 2, evapTemp, t_min, 5, 6, 0, ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]);

                double Q_cond_min = comprCapacity.Sum() + comprInput.Sum();

                CompressorCalc(compressorModel[0], 0, 0, 3, 2, evapTemp, t_max, 5, 6, speed, ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                CompressorCalc(compressorModel[1], 400, 50, 3, 2, evapTemp, t_max, 5, 6, 0, ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                CompressorCalc(compressorModel[2], 400, 50, 3, 2, evapTemp, t_max, 5, 6, 0, ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]);

                double Q_cond_max = comprCapacity.Sum() + comprInput.Sum();


                // The compressors reject less heat than the condenser absorbs even at the bottom
                // of the window, so no balance exists this pass. The pass is retried with a target
                // 0.5 K warmer, the demand reset, hot gas 1 K lower and speed 1 higher. A −1 K
                // change always exceeds the 0.5 exit threshold, so the outer loop repeats and
                // extrapolates a further −0.15 K (80 → 79 → 78.85).
                if (Q_cond_min < p_heating_coil_min)
                {
                    UsageData.tAirOutSupply = UsageData.tAirOutSupply + 0.5;
                    pReikalaujama = 0;

                    hotGasTemp -= 1;
                    speed += 1;
                }
                else
                {
                    // A balance exists, so the condensing temperature is solved within the window
                    // to 0.03.
                    condTemp = NumMethods.RootFinding(t => CondTempCalcSummer(t), t_min, t_max, 0.03, true);

                    // This inner loop matches cooling capacity alone and repeats until the summed
                    // comprCapacity is within 3 % of pReikalaujama.
                    do
                    {
                        CompressorCalc(compressorModel[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, min_speed, ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                        CompressorCalc(compressorModel[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                        CompressorCalc(compressorModel[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]);
                        // Unlike heating, only refrigerating capacity is summed here; compressor
                        // input is left out.
                        double Qc_min = comprCapacity.Sum();

                        CompressorCalc(compressorModel[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, max_speed, ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                        CompressorCalc(compressorModel[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                        CompressorCalc(compressorModel[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]);
                        double Qc_max = comprCapacity.Sum();

                        // Demand is below minimum-speed capacity, so speed is pinned to min_speed.
                        // The evaporating temperature moves instead, within 3 K below the guess
                        // and 7 K below the supply inlet, and the new demand is read from the
                        // table.
                        if (Qc_min > pReikalaujama)
                        {
                            speed = min_speed;

                            // surandama išgarinimo temperatūra pagal pajėgumą esant maž. greičiui
                            t_min = Math.Max(T_evap_min(), evapTemp - 3);
                            t_max = Math.Min(T_evap_max(), UsageData.tAirInSupply - 6 - 1);
                            evapTemp = CalcCoil.NumMethods.RootFinding(t => EvapTempCalcSummerBad(t), t_min, t_max, 0.03, false);
                            pReikalaujama = ResultsTable[evapTemp]; // nauja pašaldymo galia
                            ResultsTable.Clear();
                        }
                        // jeigu reikalinga galia yra didesnė nei maksimali siurblio galia esant didžiausiam greičiui
                        else if (Qc_max < pReikalaujama)
                        {
                            // Demand exceeds full-speed capacity, so speed is pinned to max_speed.
                            // The same evaporating search gives the achievable demand.
                            speed = max_speed;
                            // surandama išgarinimo temperatūra pagal pajėgumą esant didž. greičiui
                            t_min = Math.Max(T_evap_min(), evapTemp - 3);
                            t_max = Math.Min(T_evap_max(), UsageData.tAirInSupply - 6 - 1);
                            evapTemp = CalcCoil.NumMethods.RootFinding(t => EvapTempCalcSummerBad(t), t_min, t_max, 0.03, false);
                            pReikalaujama = ResultsTable[evapTemp]; // nauja pašaldymo galia
                            ResultsTable.Clear();
                        }
                        // kitu atveju, surandamas tinkamas greitis
                        else
                        {
                            // ar leidžia šaldytuvas turėti galią, didesnę nei reikalaujama? ar leidžia EH kaitintuvas turėti galią, mažesnę nei reikalaujama?
                            if (Q_evap_max > Qc_max)                                        // jeigu šiluminis siurblys generuoja galią, didesnę nei leidžia 100% šaldytuvo galia
                            {
                                // Sets ErrorCode 5 when evaporator capacity at the first
                                // evaluation point exceeds full-speed capacity. The method returns
                                // before COP and the summary.
                                ErrorCode = 5;
                                return;
                            }
                            else if (Q_evap_min < Qc_min)                                   // jeigu šiluminis siurblys generuoja galią, mažesnę nei leidžia minimali 100% šaldytuvo galia
                            {
                                // Sets ErrorCode 6 when evaporator capacity at the second
                                // evaluation point is below minimum-speed capacity. This is also
                                // an early return.
                                ErrorCode = 6;
                                return;
                            }
                            else                                                            // jeigu 100% šaldytuvas leidžia generuoti didesnę galią nei pasiekiama šilumos siurblio 
                            {


                                // Solves for speed within its range to 0.01.
                                speed = CalcCoil.NumMethods.RootFinding(s => SpeedCalcSummer(s), min_speed, max_speed, 0.01, true);  // tikslus kompresoriaus greičio apskaičiavimas

                                // Re-solves the evaporating temperature at the new speed. No
                                // demand is read back here, so the table is only emptied for the
                                // next search.
                                evapTemp = CalcCoil.NumMethods.RootFinding(t => EvapTempCalcSummer(t), evapTemp - 3, UsageData.tAirInSupply - 6 - 1, 0.03, false);
                                ResultsTable.Clear();
                            }
                        }


                        // The condensing window is rebuilt because evapTemp may have moved, and
                        // T_cond_min and T_cond_max depend on it.
                        t_min = Math.Max(T_cond_min(), UsageData.tAirInExhaust + 5 + 1);
                        t_max = Math.Min(T_cond_max(), hotGasTemp - 3);

                        // Condenser absorption at both ends of the rebuilt window. The upper value
                        // caps heat rejection in the following check.
                        p_heating_coil_min = CondenserCapacityCooling(t_min); // EH galia kai kondensacijos t = t_min;
                        p_heating_coil_max = CondenserCapacityCooling(t_max); // EH galia kai kondensacijos t = t_max;

                        CompressorCalc(compressorModel[0], 0, 0, 3, 2, evapTemp, t_min, 5, 6, speed, ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                        CompressorCalc(compressorModel[1], 400, 50, 3, 2, evapTemp, t_min, 5, 6, 0, ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                        CompressorCalc(compressorModel[2], 400, 50, 3, 2, evapTemp, t_min, 5, 6, 0, ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]);

                        Q_cond_min = comprCapacity.Sum() + comprInput.Sum();

                        // The top-of-window evaluation runs last, so the arrays hold heat
                        // rejection at the highest allowed condensing temperature. The next check
                        // compares it with the condenser's maximum. If that is exceeded, speed is
                        // re-solved against the cap, and the demand is replaced by the capacity
                        // then held in comprCapacity.
                        CompressorCalc(compressorModel[0], 0, 0, 3, 2, evapTemp, t_max, 5, 6, speed, ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                        CompressorCalc(compressorModel[1], 400, 50, 3, 2, evapTemp, t_max, 5, 6, 0, ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                        CompressorCalc(compressorModel[2], 400, 50, 3, 2, evapTemp, t_max, 5, 6, 0, ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]);

                        Q_cond_max = comprCapacity.Sum() + comprInput.Sum();

                        

                        // ar šiluminis siurblys gali pagaminti daugiau galios nei gali sunaudoti pritaikytas kaitintuvas esant parinktam kompresoriaus greičiui
                        if (comprCapacity.Sum() + comprInput.Sum() > p_heating_coil_max)
                        {
                            // jeigu taip, reikia didinti ribą į kurį gali įkaisti karštas garas
                            condTemp = Math.Min(T_cond_max(), hotGasTemp - 3);

                            // optimizuojamas kompresoriaus greitis pagal kondensavimo t ribą
                            speed = CalcCoil.NumMethods.RootFinding(s => SpeedCalcSummerCondLimit(s, p_heating_coil_max), min_speed, max_speed, 0.01, true); // tikslus kompresoriaus greičio apskaičiavimas


                            // kiek leidžia galios, lygios apskaičiuotai galiai būtinai šildyti aušintą orą kaitintuvu (p_heating_coil_max).
                            pReikalaujama = comprCapacity.Sum();
                        }




                        // apskaičiuojamo kondensavimo t kuris užtikrina reikalingą galią
                        condTemp = CalcCoil.NumMethods.RootFinding(t => CondTempCalcSummer(t), t_min, t_max, 0.03, true);
                        // Compressors are evaluated at the final condensing temperature and chosen
                        // speed. The loop's 3 % test and the printed summary use these values.
                        CompressorCalc(compressorModel[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, speed, ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                        CompressorCalc(compressorModel[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                        CompressorCalc(compressorModel[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, 0, ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]);

                        Console.WriteLine("");
                        Console.WriteLine("speed = {0}, t_evap = {1}", speed, evapTemp);
                        Console.WriteLine("Q_compr_h = {0}, Q_cond = {1}", (comprCapacity.Sum() + comprInput.Sum()), Condenser.UsageDataFreon.CoilCapacity);
                        Console.WriteLine("Q_compr_c = {0}, Q_evap = {1}", comprCapacity.Sum(), Evaporator.UsageDataFreon.CoilCapacity);
                        Console.WriteLine("refr_flow = {0}", refrFlow.Sum());
                    } while (Math.Abs((comprCapacity.Sum() - pReikalaujama) / pReikalaujama) > 0.03);

                    // pašildymo lygio apskaičiavimas
                    CalculateHotGasTemp();

                    // CalculateHotGasTemp and this separator run only on the balanced path. The
                    // retry path keeps its manual −1 K hot-gas step instead.
                    Console.WriteLine("******************************************************************\n");
                }

            } while (Math.Abs(hotGasTemp - last_hot_gas_temp) > 0.5);

            // fiksuojami parametrai
            Console.WriteLine($"1. Qh = {comprCapacity.Sum() + comprInput.Sum()}");
            // Cooling COP is refrigerating capacity divided by input: 9000 W over 3000 W gives 3.
            // The Qh printed just above still includes the input.
            COP = comprCapacity.Sum() / comprInput.Sum();
            Console.WriteLine($"2. COP = {COP}");
            Console.WriteLine("3. Temp. efektyvumas ziema = ?");

            // In cooling mode the supply-air section describes the evaporator, and the exhaust
            // section describes the condenser, mirroring the heating printout.
            Console.WriteLine("4. Tiekiamo oro parametrai:");
            Console.WriteLine($"\t4.1. {Evaporator.UsageData.AirVolFlowrate} m³/h, {Evaporator.FreonResults.AirVelocity} m/s;");
            Console.WriteLine($"\t4.2. {Evaporator.UsageData.CoilCapacity} kW;");
            Console.WriteLine($"\t4.3. Prieš šilumokaitį {Evaporator.InputData.AirParametersIn.Temperature} °C {Evaporator.InputData.AirParametersIn.RelHumidity} %, po šilumokaičio {Evaporator.InputData.AirParametersOut.Temperature} °C {Evaporator.InputData.AirParametersOut.RelHumidity} %;");
            Console.WriteLine($"\t4.4. Šilumokaičio slėgio nuostoliai {Evaporator.FreonResults.CalculatedAirWetPressureDrop} Pa;");
            Console.WriteLine($"Garintuvo kodas {Evaporator.FreonResults.CoilNomenclature}");
            Console.WriteLine($"Išgarintojo kodas {Evaporator.FreonResults.DistributorCode}");

            Console.WriteLine("5. Šalinamo oro parametrai:");
            Console.WriteLine($"\t5.1. {Condenser.UsageData.AirVolFlowrate} m³/h, {Condenser.FreonResults.AirVelocity} m/s;");
            Console.WriteLine($"\t5.2. {Condenser.UsageData.CoilCapacity} W;");
            Console.WriteLine($"\t5.3. Prieš šilumokaitį {Condenser.InputData.AirParametersIn.Temperature} °C {Condenser.InputData.AirParametersIn.RelHumidity} %, po šilumokaičio {Condenser.InputData.AirParametersOut.Temperature} °C {Condenser.InputData.AirParametersOut.RelHumidity} %;");
            Console.WriteLine($"\t5.4. Šilumokaičio slėgio nuostoliai {Condenser.FreonResults.CalculatedAirWetPressureDrop} Pa;");
            Console.WriteLine($"Kondenserio kodas {Condenser.FreonResults.CoilNomenclature}");

            Console.WriteLine("6. Šaltnešio parametrai:");
            Console.WriteLine($"\t6.1. {Evaporator.UsageDataFreon.RefrigerantType};");
            Console.WriteLine($"\t6.2. {Evaporator.UsageDataFreon.StepsConfiguration};");
            Console.WriteLine($"\t6.3. {string.Join("+", freonMass.Select(p => p.ToString()).ToArray())} kg;");
            Console.WriteLine($"\t6.4. Kondensacijos temperatūra {Evaporator.UsageDataFreon.CondensationTemperature} °C, išgarinimo temperatūra {Evaporator.UsageDataFreon.EvaporationTemperature} °C;");

            Console.WriteLine("7. Šilumos siurblio parametrai:");
            Console.WriteLine($"\t7.1. Kompresoriaus ir galios reguliavimo tipas;");
            Console.WriteLine($"\t7.2. Kompresorių kiekis {compressorModel.Count(s => s != "")};");
            Console.WriteLine($"\t7.3. Elektrinė galia {0.001 * comprInput.Sum()} kW;");
            Console.WriteLine($"\t7.4. Įtampa;");
            Console.WriteLine($"\t7.5. Didžiausia srovė {maxCurrent} A;");
            Console.WriteLine("\n");
        }

        /// <summary>
        /// Metodas nustato kompresoriaus modelį pagal nomenklatūrą
        /// </summary>
        /// <param name="ahuSize"></param>
        /// <param name="compressor"></param>
        internal override void SetCompressorModels(int ahuSize, int compressor)
        {
            // Default speed range. It is kept for every size whose compressors are not
            // table-interpolated; interpolated sizes overwrite it below.
            min_speed = 60;
            max_speed = 360;

            // verso
            if (compressor == 0)
            {
                // First family: one compressor for sizes 0–4, two for 5–6 and three for 7–8.
                // Unused slots are set to empty strings so CompressorCalc returns zeros for them.
                // A size outside 0–8 changes only the speed range.
                switch (ahuSize)
                {
                    case 0:
                        compressorModel[0] = "DA130";
                        // Builds the trilinear vector spline that GmccComprCalc evaluates. The
                        // grid is 4 evaporating × 5 condensing × 3 speed points, each storing 3
                        // values (capacity, input, flow). Only branches selecting an interpolated
                        // model build s_da_verso.
                        alglib.spline3dbuildtrilinearv(HeatPumpsDB.verso_t_evap, 4, HeatPumpsDB.verso_t_cond, 5, HeatPumpsDB.verso_speed_hz, 3, HeatPumpsDB.verso_f_da130, 3, out s_da_verso);
                        min_speed = 18;
                        max_speed = 240;
                        compressorModel[1] = string.Empty;
                        compressorModel[2] = string.Empty;

                        // maxCurrent and freonMass are fixed per size and used only by the summary
                        // printout.
                        maxCurrent = 10;
                        freonMass = HeatPumpsDB.verso_10freon;
                        break;
                    case 1:
                        compressorModel[0] = "DA250";
                        alglib.spline3dbuildtrilinearv(HeatPumpsDB.verso_t_evap, 4, HeatPumpsDB.verso_t_cond, 5, HeatPumpsDB.verso_speed_hz, 3, HeatPumpsDB.verso_f_da250, 3, out s_da_verso);
                        min_speed = 24;
                        max_speed = 240;
                        compressorModel[1] = string.Empty;
                        compressorModel[2] = string.Empty;

                        maxCurrent = 16;
                        freonMass = HeatPumpsDB.verso_20freon;
                        break;
                    case 2:
                        compressorModel[0] = "ANB33FEVMT";
                        compressorModel[1] = string.Empty;
                        compressorModel[2] = string.Empty;

                        maxCurrent = 18;
                        freonMass = HeatPumpsDB.verso_30freonDefault;
                        break;
                    case 3:
                        compressorModel[0] = "ANB52FFTMT";
                        compressorModel[1] = string.Empty;
                        compressorModel[2] = string.Empty;

                        maxCurrent = 35;
                        freonMass = HeatPumpsDB.verso_40freon;
                        break;
                    case 4:
                        compressorModel[0] = "ANB52FFTMT";
                        compressorModel[1] = string.Empty;
                        compressorModel[2] = string.Empty;

                        maxCurrent = 35;
                        freonMass = HeatPumpsDB.verso_50freon;
                        break;
                    case 5:
                        // Splitting the space-separated set places one model per slot: the first
                        // token in slot 0 and the second in slot 1.
                        compressorModel[0] = "ANB33FEVMT BN65YEJMT".Split(' ')[0];
                        compressorModel[1] = "ANB33FEVMT BN65YEJMT".Split(' ')[1];
                        compressorModel[2] = string.Empty;

                        maxCurrent = 27.6;
                        freonMass = HeatPumpsDB.verso_60freon;
                        break;
                    case 6:
                        compressorModel[0] = "ANB52FFTMT BN65YEJMT".Split(' ')[0];
                        compressorModel[1] = "ANB52FFTMT BN65YEJMT".Split(' ')[1];
                        compressorModel[2] = string.Empty;

                        maxCurrent = 44.6;
                        freonMass = HeatPumpsDB.verso_70freon;
                        break;
                    case 7:
                        compressorModel[0] = "ANB33FEVMT BN65YEJMT BN65YEJMT".Split(' ')[0];
                        compressorModel[1] = "ANB33FEVMT BN65YEJMT BN65YEJMT".Split(' ')[1];
                        compressorModel[2] = "ANB33FEVMT BN65YEJMT BN65YEJMT".Split(' ')[2];

                        maxCurrent = 37.2;
                        freonMass = HeatPumpsDB.verso_80freon;
                        break;
                    case 8:
                        compressorModel[0] = "ANB52FFTMT BN65YEJMT BN65YEJMT".Split(' ')[0];
                        compressorModel[1] = "ANB52FFTMT BN65YEJMT BN65YEJMT".Split(' ')[1];
                        compressorModel[2] = "ANB52FFTMT BN65YEJMT BN65YEJMT".Split(' ')[2];

                        maxCurrent = 54.2;
                        freonMass = HeatPumpsDB.verso_90freon;
                        break;
                }
            }
            // midi verso
            else
            {
                // Second family. Sizes 4, 5, 7 and any unlisted size leave the model slots,
                // maxCurrent and freonMass untouched, with the speed range at 60–360.
                switch (ahuSize)
                {
                    case 1:
                        compressorModel[0] = "DA130";
                        // Builds the same spline and speed range as first-family size 0, paired
                        // with a different freon charge.
                        alglib.spline3dbuildtrilinearv(HeatPumpsDB.verso_t_evap, 4, HeatPumpsDB.verso_t_cond, 5, HeatPumpsDB.verso_speed_hz, 3, HeatPumpsDB.verso_f_da130, 3, out s_da_verso);
                        min_speed = 18;
                        max_speed = 240;
                        compressorModel[1] = string.Empty;
                        compressorModel[2] = string.Empty;

                        maxCurrent = 10;
                        freonMass = HeatPumpsDB.verso_20freon;
                        break;
                    case 2:
                        compressorModel[0] = "DA250";
                        alglib.spline3dbuildtrilinearv(HeatPumpsDB.verso_t_evap, 4, HeatPumpsDB.verso_t_cond, 5, HeatPumpsDB.verso_speed_hz, 3, HeatPumpsDB.verso_f_da250, 3, out s_da_verso);
                        min_speed = 24;
                        max_speed = 240;
                        compressorModel[1] = string.Empty;
                        compressorModel[2] = string.Empty;

                        maxCurrent = 16;
                        freonMass = HeatPumpsDB.verso_30freonAdditional;
                        break;
                    case 3:
                        compressorModel[0] = "ANB33FEVMT";
                        compressorModel[1] = string.Empty;
                        compressorModel[2] = string.Empty;

                        maxCurrent = 18;
                        freonMass = HeatPumpsDB.verso_40freon;
                        break;
                    case 4:
                    case 5:
                    case 7:
                        break;
                    case 6:
                        compressorModel[0] = "ANB33FEVMT BN65YEJMT".Split(' ')[0];
                        compressorModel[1] = "ANB33FEVMT BN65YEJMT".Split(' ')[1];
                        compressorModel[2] = string.Empty;

                        maxCurrent = 27.6;
                        freonMass = HeatPumpsDB.verso_70freon;
                        break;
                    case 8:
                        compressorModel[0] = "ANB33FEVMT BN65YEJMT BN65YEJMT".Split(' ')[0];
                        compressorModel[1] = "ANB33FEVMT BN65YEJMT BN65YEJMT".Split(' ')[1];
                        compressorModel[2] = "ANB33FEVMT BN65YEJMT BN65YEJMT".Split(' ')[2];

                        maxCurrent = 37.2;
                        freonMass = HeatPumpsDB.verso_90freon;
                        break;
                }

            }
        }

        /// <summary>
        /// Metodas skaičiuoja kompresoriaus galią ir srovę
        /// </summary>
        /// <param name="model"></param>
        /// <param name="voltage"></param>
        /// <param name="net_frequency"></param>
        /// <param name="phases"></param>
        /// <param name="ref_type"></param>
        /// <param name="evap_temp"></param>
        /// <param name="cond_temp"></param>
        /// <param name="subcool"></param>
        /// <param name="superheat"></param>
        /// <param name="speed"></param>
        /// <param name="capacity"></param>
        /// <param name="input"></param>
        /// <param name="current"></param>
        /// <param name="flow"></param>
        internal override void CompressorCalc(string model, double voltage, double net_frequency, int phases, int ref_type, double evap_temp, double cond_temp, double subcool, double superheat, double speed, ref double capacity, ref double input, ref double current, ref double flow)
        {
            // nustatoma, kad šis kompresorius nenaudojamas
            if (model == string.Empty)
            {
                // An empty model marks an unused slot. All four outputs are zeroed so the slot
                // adds nothing to the sums in the mode calculations.
                capacity = 0;
                input = 0;
                current = 0;
                flow = 0;

                return;
            }
            // GMCC kompresoriai
            if (model == "DA130" || model == "DA250")
            {
                // The two table-based models go through the spline. Voltage, frequency, phases,
                // refrigerant type, subcooling and superheat play no part on this path.
                GmccComprCalc(evap_temp, cond_temp, speed, ref capacity, ref input, ref flow);

            }
            // SCI kompresoriai
            else
            {
                // Every other non-empty model is passed with all arguments to the external
                // calculator; its integer return value is not used here.
                SciComprCalc(model, voltage, net_frequency, phases, ref_type, evap_temp, cond_temp, subcool, superheat, speed, ref capacity, ref input, ref current, ref flow);
            }
        }

        /// <summary>
        /// Default debitų patikrinimas
        /// </summary>
        /// <param name="ahuSize"></param>
        internal override int CheckDefaultFlowrates(int ahuSize)
        {
            // Both supply and exhaust must lie inside the size's band. For size 0, a supply of
            // 3000 exceeds 2800 and gives 1, while 2000 on both sides gives 0.
            bool flowOK = true;
            // A size outside 0–8 matches no case, so flowOK stays true and the check passes.
            switch (ahuSize)
            {
                case 0:
                    flowOK = (UsageData.airVolumeFlowRateSupply <= 2800) && (UsageData.airVolumeFlowRateExhaust <= 2800);
                    flowOK &= (UsageData.airVolumeFlowRateSupply >= 1200) && (UsageData.airVolumeFlowRateExhaust >= 1200);
                    break;
                case 1:
                    flowOK = (UsageData.airVolumeFlowRateSupply <= 4000) && (UsageData.airVolumeFlowRateExhaust <= 4000);
                    flowOK &= (UsageData.airVolumeFlowRateSupply >= 2400) && (UsageData.airVolumeFlowRateExhaust >= 2400);
                    break;
                case 2:
                    flowOK = (UsageData.airVolumeFlowRateSupply <= 6000) && (UsageData.airVolumeFlowRateExhaust <= 6000);
                    flowOK &= (UsageData.airVolumeFlowRateSupply >= 3600) && (UsageData.airVolumeFlowRateExhaust >= 3600);
                    break;
                case 3:
                    flowOK = (UsageData.airVolumeFlowRateSupply <= 8000) && (UsageData.airVolumeFlowRateExhaust <= 8000);
                    flowOK &= (UsageData.airVolumeFlowRateSupply >= 4800) && (UsageData.airVolumeFlowRateExhaust >= 4800);
                    break;
                // Sizes 3 and 4 share the 4800 lower bound; only the upper bound differs.
                case 4:
                    flowOK = (UsageData.airVolumeFlowRateSupply <= 11000) && (UsageData.airVolumeFlowRateExhaust <= 11000);
                    flowOK &= (UsageData.airVolumeFlowRateSupply >= 4800) && (UsageData.airVolumeFlowRateExhaust >= 4800);
                    break;
                case 5:
                    flowOK = (UsageData.airVolumeFlowRateSupply <= 15000) && (UsageData.airVolumeFlowRateExhaust <= 15000);
                    flowOK &= (UsageData.airVolumeFlowRateSupply >= 9000) && (UsageData.airVolumeFlowRateExhaust >= 9000);
                    break;
                case 6:
                    flowOK = (UsageData.airVolumeFlowRateSupply <= 18000) && (UsageData.airVolumeFlowRateExhaust <= 18000);
                    flowOK &= (UsageData.airVolumeFlowRateSupply >= 12000) && (UsageData.airVolumeFlowRateExhaust >= 12000);
                    break;
                case 7:
                    flowOK = (UsageData.airVolumeFlowRateSupply <= 22000) && (UsageData.airVolumeFlowRateExhaust <= 22000);
                    flowOK &= (UsageData.airVolumeFlowRateSupply >= 14000) && (UsageData.airVolumeFlowRateExhaust >= 14000);
                    break;
                case 8:
                    flowOK = (UsageData.airVolumeFlowRateSupply <= 25000) && (UsageData.airVolumeFlowRateExhaust <= 25000);
                    flowOK &= (UsageData.airVolumeFlowRateSupply >= 16000) && (UsageData.airVolumeFlowRateExhaust >= 16000);
                    break;
            }
            // 0 means both flows are acceptable. Returning 1 becomes the ErrorCode on which the
            // constructor stops.
            if (flowOK) return 0;

            return 1;
        }

        /// <summary>
        /// Nustato minimalią verso kompresoriaus išgarinimo temperatūrą.
        /// </summary>
        /// <returns>Minimalią kompresoriaus išgarinimo temperatūrą.</returns>
        internal override double T_evap_min()
        {
            // Each slot starts at −27, the lowest bound any active slot can produce, so an empty
            // or unrecognised slot never raises the result.
            double min_tEvapC1 = -27;
            double min_tEvapC2 = -27;
            double min_tEvapC3 = -27;

            // gali būti 1, 2 arba 3 kompresoriai įrenginyje
            if (compressorModel[0] == "ANB33FEVMT" || compressorModel[0] == "ANB52FFTMT")
                min_tEvapC1 = Math.Max(-27, condTemp - 77);

            // The other model kind uses max(−25, (13·condTemp − 965)/10) + 0.01. condTemp 45 gives
            // (585 − 965)/10 = −38, so −25 + 0.01 = −24.99.
            if (compressorModel[0] == "BN65YEJMT")
                min_tEvapC1 = Math.Max(-25, (13 * condTemp - 965) / 10) + 0.01;

            // Slots 1 and 2 repeat slot 0's rules. For the first model kind the bound is max(−27,
            // condTemp − 77), so condTemp 45 gives −32, clamped to −27.
            if (compressorModel[1] == "ANB33FEVMT" || compressorModel[1] == "ANB52FFTMT")
                min_tEvapC2 = Math.Max(-27, condTemp - 77);

            if (compressorModel[1] == "BN65YEJMT")
                min_tEvapC2 = Math.Max(-25, (13 * condTemp - 965) / 10) + 0.01;

            if (compressorModel[2] == "ANB33FEVMT" || compressorModel[2] == "ANB52FFTMT")
                min_tEvapC3 = Math.Max(-27, condTemp - 77);

            if (compressorModel[2] == "BN65YEJMT")
                min_tEvapC3 = Math.Max(-25, (13 * condTemp - 965) / 10) + 0.01;

            // The highest lower bound across slots wins, rounded up, so −27 and −24.99 give −24.
            // Reads the condTemp field, which must be current before the call.
            return Math.Ceiling(new[] { min_tEvapC1, min_tEvapC2, min_tEvapC3 }.Max());
        }

        /// <summary>
        /// Nustato maksimalią verso kompresoriaus išgarinimo temperatūrą.
        /// </summary>
        /// <returns>Maksimalią kompresoriaus išgarinimo temperatūrą.</returns>
        internal override double T_evap_max()
        {
            // Each slot starts at 26.3, the highest any active slot can produce, so an empty slot
            // never lowers the result.
            double max_tEvapC1 = 26.3;
            double max_tEvapC2 = 26.3;
            double max_tEvapC3 = 26.3;

            // gali būti 1, 2 arba 3 kompresoriai įrenginyje
            if (compressorModel[0] == "ANB33FEVMT" || compressorModel[0] == "ANB52FFTMT")
                max_tEvapC1 = Math.Min(26, Math.Min((76.2 - condTemp) / 0.7, (23 * condTemp - 314) / 18));

            if (compressorModel[0] == "BN65YEJMT")
                max_tEvapC1 = Math.Min(26.3, Math.Min((1007.5 - 14.3 * condTemp) / 6.5, Math.Min((condTemp - 19.0180215526511) / 1.18192157893479, (condTemp - 11.7621768707483) / 0.587210884353741)));

            // First kind: min(26, (76.2 − condTemp)/0.7, (23·condTemp − 314)/18). condTemp 45
            // gives 44.6 and 40.1, so 26; condTemp 20 gives 80.3 and 8.1, so 8.1.
            if (compressorModel[1] == "ANB33FEVMT" || compressorModel[1] == "ANB52FFTMT")
                max_tEvapC2 = Math.Min(26, Math.Min((76.2 - condTemp) / 0.7, (23 * condTemp - 314) / 18));

            if (compressorModel[1] == "BN65YEJMT")
                max_tEvapC2 = Math.Min(26.3, Math.Min((1007.5 - 14.3 * condTemp) / 6.5, Math.Min((condTemp - 19.0180215526511) / 1.18192157893479, (condTemp - 11.7621768707483) / 0.587210884353741)));

            if (compressorModel[2] == "ANB33FEVMT" || compressorModel[2] == "ANB52FFTMT")
                max_tEvapC3 = Math.Min(26, Math.Min((76.2 - condTemp) / 0.7, (23 * condTemp - 314) / 18));

            if (compressorModel[2] == "BN65YEJMT")
                max_tEvapC3 = Math.Min(26.3, Math.Min((1007.5 - 14.3 * condTemp) / 6.5, Math.Min((condTemp - 19.0180215526511) / 1.18192157893479, (condTemp - 11.7621768707483) / 0.587210884353741)));

            // The lowest upper bound across slots wins, rounded down, so 8.1 becomes 8. Like the
            // minimum, it depends on the current condTemp.
            return Math.Floor(new[] { max_tEvapC1, max_tEvapC2, max_tEvapC3 }.Min());
        }

        /// <summary>
        /// Nustato minimalią verso kompresoriaus kondensacijos temperatūrą.
        /// </summary>
        /// <returns>Minimalią kompresoriaus kondensavimo temperatūrą.</returns>
        internal override double T_cond_min()
        {
            // Each slot starts at −2, never above an active slot's bound, since the first kind
            // yields at least −2 and the other kind at least 0.1.
            double min_tCondC1 = -2;
            double min_tCondC2 = -2;
            double min_tCondC3 = -2;

            // gali būti 1, 2 arba 3 kompresoriai įrenginyje
            if (compressorModel[0] == "ANB33FEVMT" || compressorModel[0] == "ANB52FFTMT")
                min_tCondC1 = Math.Max(-2, (18 * evapTemp + 314) / 23);

            if (compressorModel[0] == "BN65YEJMT")
                min_tCondC1 = Math.Max(0.1, Math.Max(1.18192157893479 * evapTemp + 19.0180215526511, 0.587210884353741 * evapTemp + 11.7621768707483));

            // First kind: max(−2, (18·evapTemp + 314)/23), the same envelope line as in T_evap_max
            // solved for condensing temperature. evapTemp 0 gives 13.65.
            if (compressorModel[1] == "ANB33FEVMT" || compressorModel[1] == "ANB52FFTMT")
                min_tCondC2 = Math.Max(-2, (18 * evapTemp + 314) / 23);

            if (compressorModel[1] == "BN65YEJMT")
                min_tCondC2 = Math.Max(0.1, Math.Max(1.18192157893479 * evapTemp + 19.0180215526511, 0.587210884353741 * evapTemp + 11.7621768707483));

            if (compressorModel[2] == "ANB33FEVMT" || compressorModel[2] == "ANB52FFTMT")
                min_tCondC3 = Math.Max(-2, (18 * evapTemp + 314) / 23);

            if (compressorModel[2] == "BN65YEJMT")
                min_tCondC3 = Math.Max(0.1, Math.Max(1.18192157893479 * evapTemp + 19.0180215526511, 0.587210884353741 * evapTemp + 11.7621768707483));

            // The highest lower bound across slots wins, rounded up, so 13.65 becomes 14. Reads
            // the current evapTemp.
            return Math.Ceiling(new[] { min_tCondC1, min_tCondC2, min_tCondC3 }.Max());
        }

        /// <summary>
        /// Nustato maksimalią verso kompresoriaus kondensacijos temperatūrą.
        /// </summary>
        /// <returns>Maksimalią kompresoriaus kondensavimo temperatūrą.</returns>
        internal override double T_cond_max()
        {
            // Each slot starts at 65, the same cap every active slot also applies.
            double max_tCondC1 = 65;
            double max_tCondC2 = 65;
            double max_tCondC3 = 65;

            // gali būti 1, 2 arba 3 kompresoriai įrenginyje
            if (compressorModel[0] == "ANB33FEVMT" || compressorModel[0] == "ANB52FFTMT")
                max_tCondC1 = Math.Min(65, Math.Min(-0.7 * evapTemp + 76.2, evapTemp + 77));

            if (compressorModel[0] == "BN65YEJMT")
                max_tCondC1 = Math.Min(65, Math.Min((10 * evapTemp + 965) / 13, (-6.5 * evapTemp + 1007.5) / 14.3));

            // First kind: min(65, 76.2 − 0.7·evapTemp, evapTemp + 77), the first-kind evaporating
            // limits solved for condensing temperature. evapTemp −20 gives 90.2 and 57, so 57.
            if (compressorModel[1] == "ANB33FEVMT" || compressorModel[1] == "ANB52FFTMT")
                max_tCondC2 = Math.Min(65, Math.Min(-0.7 * evapTemp + 76.2, evapTemp + 77));

            if (compressorModel[1] == "BN65YEJMT")
                max_tCondC2 = Math.Min(65, Math.Min((10 * evapTemp + 965) / 13, (-6.5 * evapTemp + 1007.5) / 14.3));

            if (compressorModel[2] == "ANB33FEVMT" || compressorModel[2] == "ANB52FFTMT")
                max_tCondC3 = Math.Min(65, Math.Min(-0.7 * evapTemp + 76.2, evapTemp + 77));

            if (compressorModel[2] == "BN65YEJMT")
                max_tCondC3 = Math.Min(65, Math.Min((10 * evapTemp + 965) / 13, (-6.5 * evapTemp + 1007.5) / 14.3));

            // Sets an overall cap of 56 °C, lowered to 53 °C for the listed two- and
            // three-compressor sets.
            double hardLimit = 56;
            // Empty slots leave trailing spaces after the join, and Trim removes them, so a
            // two-compressor set compares as 'A B' rather than 'A B '.
            string compressorSet = string.Join(" ", compressorModel).Trim();
            if (compressorSet == "ANB33FEVMT BN65YEJMT" || compressorSet == "ANB52FFTMT BN65YEJMT" || compressorSet == "ANB33FEVMT BN65YEJMT BN65YEJMT" || compressorSet == "ANB52FFTMT BN65YEJMT BN65YEJMT")
            {
                hardLimit = 53;
            }
            // The cap is applied after rounding down. A single compressor at evapTemp −20 gives
            // min(56, 57) = 56.
            return Math.Min(hardLimit, Math.Floor(new[] { max_tCondC1, max_tCondC2, max_tCondC3 }.Min()));
        }

        /// <summary>
        /// Skaičiuoja kompresoriaus galią ir srovę.
        /// </summary>
        /// <param name="model">Kompresoriaus modelio eilutė</param>
        /// <param name="voltage">Įtampa</param>
        /// <param name="net_frequency">Tinklo dažnis</param>
        /// <param name="phases">Fazių skaičius</param>
        /// <param name="ref_type">Šaldymo agento tipas</param>
        /// <param name="evap_temp">Išgarinimo temperatūra, C</param>
        /// <param name="cond_temp">Kondensacijos temperatūra, C</param>
        /// <param name="subcool">Šaltnešio peraušinimas, C</param>
        /// <param name="superheat">Šaltnešio perkaitinimas, C</param>
        /// <param name="speed">Kompresoriaus sukimosi dažnis, Hz</param>
        /// <param name="capacity">Šaldymo galia, W</param>
        /// <param name="input">Suvartojama galia, W</param>
        /// <param name="current">Srovė, A</param>
        /// <param name="flow">Šaltnešio srautas</param>
        private int SciComprCalc(
            string model,
            double voltage,
            double net_frequency,
            int phases,
            int ref_type,
            double evap_temp,
            double cond_temp,
            double subcool,
            double superheat,
            double speed,
            ref double capacity,
            ref double input,
            ref double current,
            ref double flow)
        {
            // Forwards every argument unchanged and returns the calculator's integer result.
            // Capacity, input, current and flow come back through the ref parameters.
            return Compressor.StartCal(
                model, voltage, net_frequency, phases, ref_type,
                evap_temp, cond_temp,
                subcool, superheat, speed,
                ref capacity, ref input, ref current, ref flow);
        }

        /// <summary>
        /// Skaičiuoja kompresoriaus galią ir srovę naudojant interpoliaciją.
        /// </summary>
        /// <param name="evap_temp">Išgarinimo temperatūra, C</param>
        /// <param name="cond_temp">Kondensacijos temperatūra, C</param>
        /// <param name="speed">Kompresoriaus sukimosi dažnis, Hz</param>
        /// <param name="capacity">Šaldymo galia, W</param>
        /// <param name="input">Suvartojama galia, W</param>
        /// <param name="flow">Šaltnešio srautas</param>
        private void GmccComprCalc(
            double evap_temp,
            double cond_temp,
            double speed,
            ref double capacity,
            ref double input,
            ref double flow)
        {
            double[] result;
            // Evaluates the spline built in SetCompressorModels at (evaporating temperature,
            // condensing temperature, speed). result holds the three interpolated values in grid
            // order.
            alglib.spline3dcalcv(s_da_verso, evap_temp, cond_temp, speed, out result);              // ALGLIB.NET

            // Elements 0 and 1 are the capacity and input as stored in the table grid.
            capacity = result[0];
            input = result[1];
            // Flow is divided by 3600, so a table value of 72 becomes 0.02.
            flow = result[2] / 3600.0;
        }
    }
}
