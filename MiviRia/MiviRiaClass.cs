/*
 * Exposes a recuperator calculation to COM. The inputs are copied into a RekPlus.Recuperator,
 * RekPlus.RekCalculator.process fills that object's output fields, and selected results are turned
 * into strings at fixed slots of a 49-element array. Results are written only when process leaves
 * status at 1 or 2. Otherwise, or if an exception is thrown, the array comes back with its
 * unwritten slots null, so callers read results by index and must treat null as absent.
 */
using System;
using System.Runtime.InteropServices;


namespace MiviRia
{
    /// <summary>
    /// No class interface is generated, so COM clients reach this class only through IMiviRia.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C88D2D70-74C2-4479-93EE-D7654D471CFF")]
    [ComVisible(true)]
    public class MiviRiaClass : IMiviRia
    {
        [ComVisible(true)]
        public string[] IvedimoDuomenys(double airVolume_supplyIn, double temperature_supplyIn,
                               double relHumidity_supplyIn, double airVolume_exhaustIn,
                               double temperature_exhaustIn, double relHumidity_exhaustIn,
                               double packageWidth, double plateDistance, int type)
        {
            RekPlus.Recuperator parameters = new RekPlus.Recuperator();
            RekPlus.RekCalculator calculator = new RekPlus.RekCalculator();   
            // The array length and the slot numbers used below form the layout callers depend on,
            // and any slot not assigned stays null.
            string[] resultOut = new string[49];
            parameters.type = type;
            parameters.packageWidth = packageWidth;
            parameters.stdAirVolume_supplyIn = airVolume_supplyIn;
            parameters.temperature_supplyIn = temperature_supplyIn;
            parameters.relHumidity_supplyIn = relHumidity_supplyIn;
            parameters.stdAirVolume_exhaustIn = airVolume_exhaustIn;
            parameters.temperature_exhaustIn = temperature_exhaustIn;
            parameters.relHumidity_exhaustIn = relHumidity_exhaustIn;
            parameters.plateDistance = plateDistance;

            try
            {
                // The calculator reads the fields set above and writes its results and status back
                // into the same parameters object, so all assignments must come before this call.
                calculator.process(parameters);

                if (parameters.status < 3 && parameters.status > 0)
                {
                    string modelType = "REK+";
                    // Only type values 4, 6, 7 and 8 add a two-digit suffix, and any other type
                    // leaves the prefix as "REK+" alone.
                    switch (type)
                    {
                        case 4:
                            modelType += "53";
                            break;
                        case 6:
                            modelType += "81";
                            break;
                        case 7:
                            modelType += "67";
                            break;
                        case 8:
                            modelType += "95";
                            break;
                    }
                    resultOut[3] = parameters.condensation_exhaustOut.ToString();
                    resultOut[8] = parameters.st_pressureDrop_exhaustOut.ToString();
                    resultOut[9] = parameters.faceAirVelocity_exhaustOut.ToString();
                    // The plate distance is scaled by ten before formatting, so type 4 with width
                    // 600 and distance 0.4 gives "REK+53-600-4". ToString uses the current
                    // culture, so decimal separators can vary.
                    resultOut[10] = modelType + "-" + packageWidth.ToString() + "-" + (plateDistance * 10).ToString();
                    resultOut[12] = parameters.exchangeEfficiencyDry_supply.ToString();
                    resultOut[13] = parameters.exchangeEfficiencyWet_supply.ToString();
                    // This slot is always the constant "0" and is not taken from the calculation.
                    resultOut[14] = "0";
                    resultOut[15] = parameters.heatRecoveryWet_supply.ToString();
                    resultOut[16] = parameters.st_pressureDrop_supplyOut.ToString();
                    resultOut[17] = parameters.faceAirVelocity_supplyOut.ToString();
                    resultOut[34] = parameters.relHumidity_exhaustOut.ToString();
                    resultOut[35] = parameters.temperature_exhaustOut.ToString();
                    resultOut[39] = parameters.relHumidity_supplyOut.ToString();
                    resultOut[40] = parameters.temperature_supplyOut.ToString();
                    if (parameters.status == 2)
                    {
                        // Appending to the initially null slot works because string concatenation
                        // treats null as empty, so warning ids 3 and 7 give "3 7 " with a trailing
                        // space.
                        foreach (RekPlus.Message mess in parameters.warnings)
                            resultOut[42] += mess.id.ToString() + " ";
                    }
                    else resultOut[42] = "";
                    resultOut[46] = parameters.weight.ToString();
                }
                return resultOut;
            }
            catch (Exception)
            {
                // An exception from the calculation or formatting returns whatever slots were
                // already filled instead of passing the error on to the COM caller.
                return resultOut;
            }  
        }
    }
}
