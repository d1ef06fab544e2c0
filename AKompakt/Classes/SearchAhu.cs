/*
 * Builds a unit code string only from its arguments: a fixed sequence of parts that are always
 * present, then optional parts added only when set, all joined with '-'. No shared state is read,
 * so the result depends only on the values the caller passes in.
 */
namespace AKompakt.Classes
{
    using System.Collections.Generic;
    using AKompakt.Enums;

    /// <summary>
    /// The unit code.
    /// </summary>
    public static class SearchAhu
    {
        /// <summary>
        /// The short code followed by the options, joined with '-'; parts that are not selected
        /// (empty strings, zero powers and ids, no rotor) are left out, as in
        /// "Domekt R 400 V-Rego-Standard-V-R-Electric-C5-M5/F7-W15-500-1x230".
        /// </summary>
        public static string SetNewCode(string ahuShortCode, string heatExchCalcString, string inputPower, string waterheaterCalcString, RotorWave rotorWave,
            string compressorType, AhuType ahuType, AhuClass ahuClass, FilterClass filterClassSupply, FilterClass filterClassExhaust, AhuVersion ahuVersion,
            AhuHeater ahuHeater, AhuInspSide ahuInspSide, AhuController ahuController, double elHeatPower, int waterheaterId, double elPreHeatPower,
            int dhcwId, int dcfId, string dhCode, bool isChangeOver)
        {
            // The eight fixed parts keep this order. Enum parts appear by member name, and the two
            // filter classes share one part, e.g. M5/F7.
            var parts = new List<string> { ahuShortCode, ahuType.ToString(), ahuClass.ToString(), ahuVersion.ToString(), ahuInspSide.ToString(), ahuHeater.ToString(), ahuController.ToString(), filterClassSupply + "/" + filterClassExhaust };
            if (rotorWave != RotorWave.None)
                parts.Add(rotorWave.ToString());
            // Null and empty texts are both skipped. The rest keep this order.
            foreach (string text in new[] { heatExchCalcString, inputPower, waterheaterCalcString, compressorType, dhCode })
                if (!string.IsNullOrEmpty(text))
                    parts.Add(text);
            // Doubles are formatted by the current culture, so 4.5 gives EH4.5 or EH4,5. Negative
            // values are kept, since only zero is skipped.
            if (elHeatPower != 0)
                parts.Add("EH" + elHeatPower);
            if (waterheaterId != 0)
                parts.Add("WH" + waterheaterId);
            if (elPreHeatPower != 0)
                parts.Add("PH" + elPreHeatPower);
            if (dhcwId != 0)
                parts.Add("DHCW" + dhcwId);
            if (dcfId != 0)
                parts.Add("DCF" + dcfId);
            if (isChangeOver)
                parts.Add("CO");
            return string.Join("-", parts);
        }
    }
}
