/*
 * Runs heat pump unit calculations for two unit families, either from typed arguments or from one
 * semicolon-separated string, and for the string form returns the results as another
 * semicolon-separated string. The Ext methods fix up decimal separators and parse ten fields. They
 * then call the matching typed method, which fills a UsageData, builds the unit and stores it in a
 * static field. Afterwards the Ext method reads that static field back to format its output. The
 * two fields are shared by every caller and overwritten on each call, so concurrent calls act on
 * the same stored units.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;

using CalcCoil;
using CalcCoil.Coils.Freon;
using CalcCoil.States;
using System.Globalization;


namespace QuavaVio
{
  /// <summary>
  /// Entry points for the calculation; every method is static and works through the two static unit
  /// fields below.
  /// </summary>
  public static class Calculation
  {
    /// <summary>
    /// Last unit built by CalculateVersoRHP; ExtCalculateRHP formats its output from this field
    /// rather than from the returned value.
    /// </summary>
    private static HeatPumpUnitVerso hpuVerso;
    /// <summary>
    /// Last unit built by CalculateDomektRHP; ExtCalculateDomektRHP reads it the same way.
    /// </summary>
    private static HeatPumpUnitDomekt hpuDomekt;

    /// <summary>
    /// Copies the arguments into a new UsageData, builds the unit from it, stores it in hpuVerso
    /// and returns it. A nonzero ErrorCode is only printed to the console and the unit is still
    /// returned, so callers must check ErrorCode themselves.
    /// </summary>
    public static HeatPumpUnitVerso CalculateVersoRHP ( int    _ahuSize
                                                      , double _tAirInSupply
                                                      , double _rhAirInSupply
                                                      , double _tAirInExhaust
                                                      , double _rhAirInExhaust
                                                      , double _tAirOutSupply
                                                      , double _airVolumeFlowRateSupply
                                                      , double _airVolumeFlowRateExhaust
                                                      , RefrigerantType _fluidType
                                                      , int mode)
    {
      UsageData ud = new UsageData();

      ud.tAirInSupply             = _tAirInSupply;
      ud.rhAirInSupply            = _rhAirInSupply;
      ud.tAirInExhaust            = _tAirInExhaust;
      ud.rhAirInExhaust           = _rhAirInExhaust;
      ud.tAirOutSupply            = _tAirOutSupply;
      ud.airVolumeFlowRateSupply  = _airVolumeFlowRateSupply;
      ud.airVolumeFlowRateExhaust = _airVolumeFlowRateExhaust;
      ud.fluidType                = _fluidType;
      // 101325 Pa is standard sea-level atmospheric pressure, fixed here whatever the input.
      ud.atmPressure              = 101325;
      // This unit family always uses selection 1; no argument can change it.
      ud.heatPumpSelected         = 1;

      // The unit's ErrorCode is read right after construction.
      hpuVerso = new HeatPumpUnitVerso(_ahuSize, ud, mode);

      if (hpuVerso.ErrorCode != 0)
      {
        Console.WriteLine("Error code: {0}", hpuVerso.ErrorCode);
      }

      return hpuVerso;
    }

    /// <summary>
    /// Same as CalculateVersoRHP except that the heat pump selection comes from the caller and
    /// passes through the switch below.
    /// </summary>
    public static HeatPumpUnitDomekt CalculateDomektRHP ( int    _ahuSize
                                                        , double _tAirInSupply
                                                        , double _rhAirInSupply
                                                        , double _tAirInExhaust
                                                        , double _rhAirInExhaust
                                                        , double _tAirOutSupply
                                                        , double _airVolumeFlowRateSupply
                                                        , double _airVolumeFlowRateExhaust
                                                        , RefrigerantType _fluidType
                                                        , int _mode
                                                        , int heatPumpSelected)
    {
      int _heatPumpSelected;

      // Values 0, 1 and 2 pass through unchanged; any other value, such as 5 or -1, falls back to
      // 0.
      switch (heatPumpSelected)
      {
        case 0:
          _heatPumpSelected = 0;
          break;
        case 1:
          _heatPumpSelected = 1;
          break;
        case 2:
          _heatPumpSelected = 2;
          break;
        default:
          _heatPumpSelected = 0;
          break;
      }
      
      UsageData ud = new UsageData();

      ud.tAirInSupply             = _tAirInSupply;
      ud.rhAirInSupply            = _rhAirInSupply;
      ud.tAirInExhaust            = _tAirInExhaust;
      ud.rhAirInExhaust           = _rhAirInExhaust;
      ud.tAirOutSupply            = _tAirOutSupply;
      ud.airVolumeFlowRateSupply  = _airVolumeFlowRateSupply;
      ud.airVolumeFlowRateExhaust = _airVolumeFlowRateExhaust;
      ud.fluidType                = _fluidType;
      ud.atmPressure              = 101325;
      ud.heatPumpSelected         = _heatPumpSelected;

      hpuDomekt = new HeatPumpUnitDomekt(_ahuSize, ud, _mode);

      if (hpuDomekt.ErrorCode != 0)
      {
        Console.WriteLine("Error code: {0}", hpuDomekt.ErrorCode);
      }

      return hpuDomekt;
    }

    /// <summary>
    /// Expects ten semicolon-separated fields: unit size, seven air values, mode and licence. The
    /// string is passed by reference as a wide string for unmanaged callers, and the same variable
    /// receives the result. The refrigerant is fixed to R410A, not read from the input.
    /// </summary>
    public static void ExtCalculateRHP ([MarshalAs(UnmanagedType.LPWStr)] ref string rhpString)
    {
      //Network kit's Regional settings can differ from Developing PC's
      var separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
      rhpString = rhpString.Replace(",", separator).Replace(".", separator);

      // parse input and reformat it
      string[] rhpSplittedString  = rhpString.Split(';');
      // Fewer than ten fields throws IndexOutOfRangeException and a non-numeric field throws
      // FormatException; neither is caught here, so they reach the caller.
      int    ahuSize                  = Convert.ToInt32(rhpSplittedString[0]);
      double tAirInSupply             = Convert.ToDouble(rhpSplittedString[1]);
      double rhAirInSupply            = Convert.ToDouble(rhpSplittedString[2]);
      double tAirInExhaust            = Convert.ToDouble(rhpSplittedString[3]);
      double rhAirInExhaust           = Convert.ToDouble(rhpSplittedString[4]);
      double tAirOutSupply            = Convert.ToDouble(rhpSplittedString[5]);
      double airVolumeFlowRateSupply  = Convert.ToDouble(rhpSplittedString[6]);
      double airVolumeFlowRateExhaust = Convert.ToDouble(rhpSplittedString[7]);
      RefrigerantType fluidType = RefrigerantType.R410A;
      int mode = Convert.ToInt32(rhpSplittedString[8]);
      int licence = Convert.ToInt32(rhpSplittedString[9]);

      // The return value is not kept; the hpuVerso field read below holds the unit this call just
      // stored.
      CalculateVersoRHP
        ( ahuSize
        , tAirInSupply
        , rhAirInSupply
        , tAirInExhaust
        , rhAirInExhaust
        , tAirOutSupply
        , airVolumeFlowRateSupply
        , airVolumeFlowRateExhaust
        , fluidType
        , mode
        );

      StringBuilder sb = new StringBuilder();

      // The output always starts with the error code, whichever branch follows.
      sb.Append(hpuVerso.ErrorCode).Append(';');

      // Error codes 1 to 6 leave no usable coil results, so zeros are written instead of reading
      // the condenser and evaporator.
      if ((hpuVerso.ErrorCode > 0) && (hpuVerso.ErrorCode < 7))
      {
        // The zero branch writes 25 fields, the same number of fields after the error code as the
        // result branch, so field positions stay fixed for the reader of the string.
        sb.Append(0).Append(';');  //a1
        sb.Append(0).Append(';');  //b1
        sb.Append(0).Append(';');  //c1
        sb.Append(0).Append(';');  //d1
        sb.Append(0).Append(';');  //e1
        sb.Append(0).Append(';');  //f1

        sb.Append(0).Append(';');  //a1
        sb.Append(0).Append(';');  //b1
        sb.Append(0).Append(';');  //c1
        sb.Append(0).Append(';');  //d1
        sb.Append(0).Append(';');  //e1
        sb.Append(0).Append(';');  //f1

        sb.Append(0).Append(';');  //a1
        sb.Append(0).Append(';');  //b1
        sb.Append(0).Append(';');  //c1
        sb.Append(0).Append(';');  //d1
        sb.Append(0).Append(';');  //e1
        sb.Append(0).Append(';');  //f1

        sb.Append(0).Append(';');  //a1
        sb.Append(0).Append(';');  //b1
        sb.Append(0).Append(';');  //c1
        sb.Append(0).Append(';');  //d1
        sb.Append(0).Append(';');  //e1
        sb.Append(0).Append(';');  //f1
        sb.Append(0).Append(';');  //f1
      }
      else
      {
        // Condenser values come first, then evaporator values. Append uses the current culture, so
        // decimal separators in the output follow the host's regional settings.
        sb.Append(hpuVerso.Condenser.FreonResults.AirVelocity).Append(';');  //a
        sb.Append(hpuVerso.Condenser.UsageData.CoilCapacity).Append(';');  //b
        sb.Append(hpuVerso.Condenser.InputData.AirParametersOut.Temperature).Append(';');  //c
        sb.Append(hpuVerso.Condenser.InputData.AirParametersOut.RelHumidity).Append(';');  //d
        sb.Append(hpuVerso.Condenser.FreonResults.CalculatedAirWetPressureDrop).Append(';');  //e
        // The enum is cast to int so its number is written rather than its name.
        sb.Append((int)hpuVerso.Condenser.UsageDataFreon.StepsConfiguration).Append(';');  //f

        sb.Append(hpuVerso.Evaporator.FreonResults.AirVelocity).Append(';');  //a1
        sb.Append(hpuVerso.Evaporator.UsageData.CoilCapacity).Append(';');  //b1
        sb.Append(hpuVerso.Evaporator.InputData.AirParametersOut.Temperature).Append(';');  //c1
        sb.Append(hpuVerso.Evaporator.InputData.AirParametersOut.RelHumidity).Append(';');  //d1
        sb.Append(hpuVerso.Evaporator.FreonResults.CalculatedAirWetPressureDrop).Append(';');  //e1
        sb.Append((int)hpuVerso.Evaporator.UsageDataFreon.StepsConfiguration).Append(';');  //f1
        // Condensation and evaporation temperatures are both taken from the evaporator's freon
        // data.
        sb.Append(hpuVerso.Evaporator.UsageDataFreon.CondensationTemperature).Append(';');  //k1
        sb.Append(hpuVerso.Evaporator.UsageDataFreon.EvaporationTemperature).Append(';');  //l1

        sb.Append(hpuVerso.Evaporator.UsageDataFreon.Subcooling).Append(';');  //g1
        sb.Append(hpuVerso.Evaporator.UsageDataFreon.Superheating).Append(';');  //h1
        sb.Append(hpuVerso.Condenser.UsageDataFreon.HotGasTemperature).Append(';');  //m

        // All freon masses go into one field joined by '+'. For example, masses 1.2 and 0.8 give
        // "1.2+0.8" under a dot-decimal culture, and an empty collection gives an empty field.
        sb.Append(String.Join("+", hpuVerso.freonMass.Select(p => p.ToString()).ToArray())).Append(';'); //i1

        // Total of compressor capacity and input. For example, capacities summing to 10 and inputs
        // summing to 3 give 13; the next two fields write each sum on its own.
        sb.Append(hpuVerso.comprCapacity.Sum() + hpuVerso.comprInput.Sum()).Append(';');  //j1
        sb.Append(hpuVerso.comprCapacity.Sum()).Append(';');  //k1
        sb.Append(hpuVerso.comprInput.Sum()).Append(';');  //l1
        sb.Append(hpuVerso.COP).Append(';');  //m1
        // Counts the compressor model entries that are not the empty string.
        sb.Append(hpuVerso.compressorModel.Count(s => s != "")).Append(';'); //n1
        sb.Append(hpuVerso.maxCurrent).Append(';'); //o1
        sb.Append(hpuVerso.compressorUsed); //p1
      }

      // Replaces the caller's input string with the formatted result.
      rhpString = sb.ToString();
    }

    /// <summary>
    /// Same parsing and output layout as ExtCalculateRHP, but the refrigerant is fixed to R422D and
    /// field 9 is the heat pump selection. That selection is then clamped by the switch in
    /// CalculateDomektRHP.
    /// </summary>
    public static void ExtCalculateDomektRHP ([MarshalAs(UnmanagedType.LPWStr)] ref string rhpString)
    {
      //Network kit's Regional settings can differ from Developing PC's
      var separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
      // Same separator normalisation as in ExtCalculateRHP, applied to the whole string before
      // splitting.
      rhpString = rhpString.Replace(",", separator).Replace(".", separator);

      // parse input and reformat it
      string[] rhpSplittedString  = rhpString.Split(';');
      int    ahuSize                  = Convert.ToInt32(rhpSplittedString[0]);
      double tAirInSupply             = Convert.ToDouble(rhpSplittedString[1]);
      double rhAirInSupply            = Convert.ToDouble(rhpSplittedString[2]);
      double tAirInExhaust            = Convert.ToDouble(rhpSplittedString[3]);
      double rhAirInExhaust           = Convert.ToDouble(rhpSplittedString[4]);
      double tAirOutSupply            = Convert.ToDouble(rhpSplittedString[5]);
      double airVolumeFlowRateSupply  = Convert.ToDouble(rhpSplittedString[6]);
      double airVolumeFlowRateExhaust = Convert.ToDouble(rhpSplittedString[7]);
      RefrigerantType fluidType = RefrigerantType.R422D;
      int mode = Convert.ToInt32(rhpSplittedString[8]);
      int _heatPumpSelected = Convert.ToInt32(rhpSplittedString[9]);

      // The result is again read back through the static hpuDomekt field.
      CalculateDomektRHP
        ( ahuSize
        , tAirInSupply
        , rhAirInSupply
        , tAirInExhaust
        , rhAirInExhaust
        , tAirOutSupply
        , airVolumeFlowRateSupply
        , airVolumeFlowRateExhaust
        , fluidType
        , mode
        , _heatPumpSelected
        );

      StringBuilder sb = new StringBuilder();

      sb.Append(hpuDomekt.ErrorCode).Append(';');

      // Only error codes 2 to 6 give the zero fields here. Error code 1 and codes of 7 or more go
      // to the else branch and read the coil results from the unit.
      if ((hpuDomekt.ErrorCode > 1) && (hpuDomekt.ErrorCode < 7))
      {

        // 25 zero fields, matching the field count of the result branch after the error code.
        sb.Append(0).Append(';');  //a1
        sb.Append(0).Append(';');  //b1
        sb.Append(0).Append(';');  //c1
        sb.Append(0).Append(';');  //d1
        sb.Append(0).Append(';');  //e1
        sb.Append(0).Append(';');  //f1

        sb.Append(0).Append(';');  //a1
        sb.Append(0).Append(';');  //b1
        sb.Append(0).Append(';');  //c1
        sb.Append(0).Append(';');  //d1
        sb.Append(0).Append(';');  //e1
        sb.Append(0).Append(';');  //f1

        sb.Append(0).Append(';');  //a1
        sb.Append(0).Append(';');  //b1
        sb.Append(0).Append(';');  //c1
        sb.Append(0).Append(';');  //d1
        sb.Append(0).Append(';');  //e1
        sb.Append(0).Append(';');  //f1

        sb.Append(0).Append(';');  //a1
        sb.Append(0).Append(';');  //b1
        sb.Append(0).Append(';');  //c1
        sb.Append(0).Append(';');  //d1
        sb.Append(0).Append(';');  //e1
        sb.Append(0).Append(';');  //f1
        sb.Append(0).Append(';');  //f1
      }
      else
      {
        // Field order matches ExtCalculateRHP: condenser, evaporator, freon temperatures, masses,
        // then compressor totals.
        sb.Append(hpuDomekt.Condenser.FreonResults.AirVelocity).Append(';');  //a
        sb.Append(hpuDomekt.Condenser.UsageData.CoilCapacity).Append(';');  //b
        sb.Append(hpuDomekt.Condenser.InputData.AirParametersOut.Temperature).Append(';');  //c
        sb.Append(hpuDomekt.Condenser.InputData.AirParametersOut.RelHumidity).Append(';');  //d
        sb.Append(hpuDomekt.Condenser.FreonResults.CalculatedAirWetPressureDrop).Append(';');  //e
        sb.Append((int)hpuDomekt.Condenser.UsageDataFreon.StepsConfiguration).Append(';');  //f

        sb.Append(hpuDomekt.Evaporator.FreonResults.AirVelocity).Append(';');  //a1
        sb.Append(hpuDomekt.Evaporator.UsageData.CoilCapacity).Append(';');  //b1
        sb.Append(hpuDomekt.Evaporator.InputData.AirParametersOut.Temperature).Append(';');  //c1
        sb.Append(hpuDomekt.Evaporator.InputData.AirParametersOut.RelHumidity).Append(';');  //d1
        sb.Append(hpuDomekt.Evaporator.FreonResults.CalculatedAirWetPressureDrop).Append(';');  //e1
        sb.Append((int)hpuDomekt.Evaporator.UsageDataFreon.StepsConfiguration).Append(';');  //f1
        sb.Append(hpuDomekt.Evaporator.UsageDataFreon.CondensationTemperature).Append(';');  //k1
        sb.Append(hpuDomekt.Evaporator.UsageDataFreon.EvaporationTemperature).Append(';');  //l1

        sb.Append(hpuDomekt.Evaporator.UsageDataFreon.Subcooling).Append(';');  //g1
        sb.Append(hpuDomekt.Evaporator.UsageDataFreon.Superheating).Append(';');  //h1
        sb.Append(hpuDomekt.Condenser.UsageDataFreon.HotGasTemperature).Append(';');  //m

        // Freon masses joined by '+', written in the current culture's number format.
        sb.Append(String.Join("+", hpuDomekt.freonMass.Select(p => p.ToString()).ToArray())).Append(';'); //i1

        sb.Append(hpuDomekt.comprCapacity.Sum() + hpuDomekt.comprInput.Sum()).Append(';');  //j1
        sb.Append(hpuDomekt.comprCapacity.Sum()).Append(';');  //k1
        sb.Append(hpuDomekt.comprInput.Sum()).Append(';');  //l1
        sb.Append(hpuDomekt.COP).Append(';');  //m1
        // Entries equal to the empty string are left out of this count.
        sb.Append(hpuDomekt.compressorModel.Count(s => s != "")).Append(';'); //n1
        sb.Append(hpuDomekt.maxCurrent).Append(';'); //o1
        sb.Append(hpuDomekt.compressorUsed); //p1
      }

      // The caller's string now holds the result rather than the input.
      rhpString = sb.ToString();
    }
  }
}
