// The one start: does the selection program's part and no more. It calls the job's entry point
// with the given input and prints what it returns.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using AKompakt.Classes;
using AKompakt.Enums;
using AKompakt.Structures;
using PriroTor;
using Zenterel.Recuperators;
using Zenterel.Recuperators.Context;
using Zenterel.Recuperators.Input;
using Zenterel.Recuperators.Models;

namespace Example
{
    /// <summary>
    /// Dispatches on the job name in args[0] to one calculator, prints what it returns, and turns
    /// any exception into its message and exit code 1.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Parses with the invariant culture, so "1.5" always means one and a half; malformed text
        /// throws FormatException, and a missing argument throws IndexOutOfRangeException, and Main
        /// reports either.
        /// </summary>
        private static double D(string s) => double.Parse(s, CultureInfo.InvariantCulture);

        private static int I(string s) => int.Parse(s, CultureInfo.InvariantCulture);

        public static int Main(string[] args)
        {
            // Set before any calculator runs, so culture-dependent parsing and formatting on this
            // thread, including the doubles written by Print, use '.' as the decimal separator.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Print(Run(args));
                return 0;
            }
            catch (Exception ex)
            {
                // Only the message is written, with no stack trace, and the exit code 1 lets a
                // calling script tell failure from success.
                Console.WriteLine(ex.Message);
                return 1;
            }
        }

        private static object Run(string[] a)
        {
            // With no arguments the empty string matches no case, so control reaches the final
            // ArgumentException.
            switch (a.Length > 0 ? a[0] : "")
            {
                case "counterflow":
                    // Ten positional arguments follow the job name and are converted in the order
                    // the wrapper takes them; a[9] goes through bool.Parse, which accepts "true"
                    // or "false" in any letter case.
                    return new CounterflowCalcWrapper.CounterflowCalcWrapperClass().IvedimoDuomenys(
                        D(a[1]), I(a[2]), I(a[3]), D(a[4]), I(a[5]), I(a[6]), D(a[7]), D(a[8]), bool.Parse(a[9]), I(a[10]));
                case "combi":
                    // Nine arguments: the same layout as counterflow but with one double fewer
                    // before the bool.
                    return new CounterflowCombiCalcWrapper.CounterflowCombiCalcWrapperClass().IvedimoDuomenys(
                        D(a[1]), I(a[2]), I(a[3]), D(a[4]), I(a[5]), I(a[6]), D(a[7]), bool.Parse(a[8]), I(a[9]));
                case "torvavio":
                    string calculation = "";
                    // a[1] is passed on unparsed, and the result comes back only through the ref
                    // string, which is returned as it is.
                    new TorvaVio.TorvaVioClass().Skaiciavimas(a[1], ref calculation);
                    return calculation;
                case "torvavio-price":
                    string price = "";
                    new TorvaVio.TorvaVioClass().Kaina(a[1], ref price);
                    return price;
                case "miviria":
                    return new MiviRia.MiviRiaClass().IvedimoDuomenys(
                        D(a[1]), D(a[2]), D(a[3]), D(a[4]), D(a[5]), D(a[6]), D(a[7]), D(a[8]), I(a[9]));
                case "rotor":
                    // a[1] is a path to a JSON file; each required property is converted with
                    // ToObject, so a missing one makes the conversion fail and Main reports it.
                    JObject rotor = JObject.Parse(File.ReadAllText(a[1]));
                    // The nullable cast turns a missing or null effCorrection into null, so ??
                    // supplies 0 and only this property is optional.
                    return new PriroTor.Calculation(rotor["freshData"].ToObject<AirStateData>(), rotor["supplyData"].ToObject<AirStateData>(),
                        rotor["extractData"].ToObject<AirStateData>(), (double)rotor["rotorDiameter"], rotor["rotorWheel"].ToObject<WaveFoil>(),
                        rotor["housingData"].ToObject<HousingData>(), (int)rotor["deltaP"], rotor["pricePassword"].ToObject<PricePassword>(),
                        (double?)rotor["effCorrection"] ?? 0);
                case "verso":
                    string verso = a[1];
                    // The input and the result share one variable: the string passed by ref is
                    // returned after the call, whether or not the call replaced it.
                    QuavaVio.Calculation.ExtCalculateRHP(ref verso);
                    return verso;
                case "domekt":
                    string domekt = a[1];
                    QuavaVio.Calculation.ExtCalculateDomektRHP(ref domekt);
                    return domekt;
                case "ecodesign":
                    return Ecodesign(JObject.Parse(File.ReadAllText(a[1])));
                case "recuperator":
                    // Troom, Tout and Flow are parsed as int, so a value such as "20.5" fails
                    // there, while RHroom, RhOut and Height accept decimals; the numbers are
                    // parsed before the model name is checked.
                    var context = new RecuperatorContext(new InputParameters
                    {
                        Troom = I(a[2]), Tout = I(a[3]), RHroom = D(a[4]), RhOut = D(a[5]), Height = D(a[6]), Flow = I(a[7])
                    });
                    switch (a[1])
                    {
                        case "Rc160": return new Rc160(context).Calculate();
                        case "Rs160": return new Zenterel.Recuperators.Models.Rs160(context).Calculate();
                        case "Rs220": return new Zenterel.Recuperators.Models.Rs220(context).Calculate();
                        case "Rs300": return new Zenterel.Recuperators.Models.Rs300(context).Calculate();
                        case "Ru160": return new Ru160(context).Calculate();
                        case "Re160": return new Re160(context).Calculate();
                    }
                    // Reached only when a[1] matches none of the six model names; the comparison
                    // is case-sensitive.
                    throw new ArgumentException("Unknown recuperator model: " + a[1]);
            }
            throw new ArgumentException("Unknown job; see README.md for the jobs and their arguments.");
        }

        /// <summary>
        /// The selection program's part for the ecodesign data: the unit from its selection and
        /// operation data, its exchanger and fans calculated for each season used, then the
        /// ecodesign figures from the DomektSpecificData arguments.
        /// </summary>
        public static DomektSpecificData Ecodesign(JObject unit)
        {
            // The same Arguments object feeds both seasons' calculations and the final
            // DomektSpecificData constructor.
            JToken arg = unit["Arguments"];
            var ahu = new ObrobexAhu(unit["SelectUnitData"].ToObject<SelectUnitData>());
            var operation = unit["UnitOperationData"].ToObject<UnitOperationData>();
            CalculationUnitData data = ahu.CalculationUnitData;
            // The operation data goes in before either season, and each mode switch comes right
            // before its season's calculation; a season with IsUsed false is skipped, and the
            // result is built either way.
            data.SetUnitOperationData(operation);
            if (operation.WinterFlowPressData.IsUsed)
            {
                data.SetWinterMode();
                CalculateSeason(ahu, arg, operation.WinterFlowPressData, operation.WinterTempHumidData, data.WinterHed, data.WinterVd, true);
            }
            if (operation.SummerFlowPressData.IsUsed)
            {
                data.SetSummerMode();
                CalculateSeason(ahu, arg, operation.SummerFlowPressData, operation.SummerTempHumidData, data.SummerHed, data.SummerVd, false);
            }
            return new DomektSpecificData(ahu, (double)arg["kRot"], (double)arg["kHw"], arg["kFilterSupply"].ToObject<double[]>(), arg["kFilterExhaust"].ToObject<double[]>(),
                arg["casingPolynom"].ToObject<double[]>(), arg["fanPolynom"].ToObject<double[]>(), (int)arg["maxFlow"], arg["suppressionElements"].ToObject<string[]>(),
                (int)arg["fanManufacturer"], (int)arg["fanId"], (string)arg["inputPower"], (string)arg["fanData"], (int)arg["heatExchManufacturer"],
                (string)arg["heatExchCalcString"], (string)arg["unitCategory"]);
        }

        private static void CalculateSeason(ObrobexAhu ahu, JToken arg, FlowPressData flows, TempHumidData states, HeatExchangerData exchanger, VentilatorData fans, bool winter)
        {
            int errorCode = 0;
            // A missing or null rhpCalcString falls back to an empty string; the third flag is
            // true whenever the unit has a rotor wave other than None.
            exchanger.GetData(flows, states, (int)arg["heatExchManufacturer"], (string)arg["heatExchCalcString"], (string)arg["rhpCalcString"] ?? "",
                ahu.SelectUnitData.AhuOptionsData.RotorWave, winter, true, ahu.SelectUnitData.AhuOptionsData.RotorWave != RotorWave.None, flows.SupplyPress, 0, false,
                ahu.SelectUnitData.AhuShortCode, ref errorCode);
            // Runs after the exchanger's GetData and receives that same exchanger object, so the
            // exchanger has to be calculated first.
            fans.GetData(flows, states, (int)arg["fanManufacturer"], (int)arg["fanId"], "", (string)arg["inputPower"], 0, (string)arg["fanData"], 0,
                arg["fanPolynom"].ToObject<double[]>(), arg["casingPolynom"].ToObject<double[]>(), ahu.SelectUnitData.AhuGeneralData.FilterClassSupply,
                ahu.SelectUnitData.AhuGeneralData.FilterClassExhaust, arg["kFilterSupply"].ToObject<double[]>(), arg["kFilterExhaust"].ToObject<double[]>(), 0,
                (double)arg["kHw"], 0, (double)arg["kRot"], arg["suppressionElements"].ToObject<string[]>(), ahu.SelectUnitData.AhuOldCode,
                ahu.SelectUnitData.AhuGeneralData.PanelThickness, true, exchanger, 0);
        }

        private static void Print(object result)
        {
            // Strings print as they are; arrays print one element per line with its index, as "0:
            // 12.5"; anything else prints as indented JSON with enum values as names.
            if (result is string text)
                Console.WriteLine(text);
            else if (result is Array array)
                for (int i = 0; i < array.Length; i++)
                    Console.WriteLine(i + ": " + array.GetValue(i));
            else
                Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented,
                    new JsonSerializerSettings { ContractResolver = new PropertiesResolver(), Converters = { new StringEnumConverter() } }));
        }

        /// <summary>
        /// Writes result parts that carry an expandable type converter as objects, not as their
        /// type name.
        /// </summary>
        private class PropertiesResolver : DefaultContractResolver
        {
            /// <summary>
            /// Any other type keeps the default contract that Json.NET would choose for it.
            /// </summary>
            protected override JsonContract CreateContract(Type objectType) =>
                TypeDescriptor.GetConverter(objectType) is ExpandableObjectConverter ? CreateObjectContract(objectType) : base.CreateContract(objectType);
        }
    }
}
