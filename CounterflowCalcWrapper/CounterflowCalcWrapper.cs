/*
 * Exposes a heat-exchanger calculation to COM clients through one method that takes supply and
 * exhaust airflow, temperature and humidity, width, bypass, season and a type index. Each call
 * builds a fresh calculation platform, subscribes a handler that collects message codes into a
 * field, fills an input object and runs the calculation. It then flattens the result into a fixed
 * 49-entry string array whose positions are the contract callers read by. The field is reset and
 * the handler attached before the calculation runs, so entry 42 holds only codes raised during
 * that call.
 */
using System;
using CounterflowCalc;
using CounterflowCalc.Abstracts;
using CounterflowCalc.Handlers;
using CounterflowCalc.Helper.Delegates;
using CounterflowCalc.Entities;
using CounterflowCalc.Enums;
using System.Runtime.InteropServices;

namespace CounterflowCalcWrapper {
	// COM interface that late-bound clients reach through DispId 1; its Guid is the identity they
	// bind to, so changing it breaks existing registrations.
	[ComVisible(true)]
#pragma warning disable 1591
	[Guid("856F2A89-BAA8-43D1-A4D4-448DBF199923")]
	public interface ICounterflowCalcWrapper {
		[ComVisible(true)]
		[DispId(1)]
		string[] IvedimoDuomenys(double IvedDuom_S_Airflow,
			int IvedDuom_S_Temperature,
			int IvedDuom_S_RelativeHumidity,
			double IvedDuom_E_Airflow,
			int IvedDuom_E_Temperature,
		    int IvedDuom_E_RelativeHumidity,
	        double IvedDuom_Width,
		    double IvedDuom_Bypass,
			bool IvedDuom_Season,
		    int IvedDuom_Type);
	}
#pragma warning restore 1591
	/// <summary>
	/// ClassInterfaceType.None exposes only ICounterflowCalcWrapper to COM, so the public method
	/// must keep the interface's exact signature to stay reachable.
	/// </summary>
	[ComVisible(true)]
	[Guid("98C061E2-DF46-4A1C-AF62-969CA0B81E44")]
	[ClassInterface(ClassInterfaceType.None)]
	public class CounterflowCalcWrapperClass : ICounterflowCalcWrapper {
		/// <summary>
		/// Filled by the message handler during Calculate and copied into entry 42 of the result
		/// array.
		/// </summary>
		private String klaidosPranesimas = "";

		[ComVisible(true)]
		public string[] IvedimoDuomenys(double IvedDuom_S_Airflow,
			int IvedDuom_S_Temperature,
			int IvedDuom_S_RelativeHumidity,
			double IvedDuom_E_Airflow,
			int IvedDuom_E_Temperature,
		    int IvedDuom_E_RelativeHumidity,
	        double IvedDuom_Width,
		    double IvedDuom_Bypass,
			bool IvedDuom_Season,
	        int IvedDuom_Type) { 
			// A new platform is built on every call, so the handler below is attached once to this
			// instance and subscriptions never stack across calls.
			var _counterflowCalc = new PICalculationPlatformBuilder().Build();          
			_counterflowCalc.OnMessageCodeListener += _counterflowCalc_OnMessageCodeListener;
			klaidosPranesimas = "";

			PIMResultData rezultatas = new PIMResultData();
			// Every index from 0 to 48 is assigned below, so no entry is returned as null.
			String[] rezultatai = new String[49];

			// The if/else below always overwrites this value; the initial WINTER has no effect on
			// the result.
			Season sez = Season.WINTER;

			// Any index below 0 or past the last entry of Dimensions falls back to entry 0. For
			// example, with 4 types an index of 4 or -1 becomes 0, and the calculation runs
			// without any error being reported.
			if((IvedDuom_Type<0) || (IvedDuom_Type>_counterflowCalc.Dimensions.Length-1)) {
				IvedDuom_Type = 0; //If wrong type index, then set to default
			}

			// True maps to SUMMER and false to WINTER. Nothing else can reach the
			// calculation.
			if (IvedDuom_Season) {
				sez = Season.SUMMER;
			} else {
				sez = Season.WINTER;
			}

			PIInputData ivedimoDuomenys;
		 
			// Temperatures and humidities arrive as int and widen to the input's fields;
			// SelectedDimension is safe to index only because the type index was clamped above.
			ivedimoDuomenys = new PIInputData
			{
				S_Airflow = IvedDuom_S_Airflow,
				S_Temperature = IvedDuom_S_Temperature,
				S_RelativeHumidity = IvedDuom_S_RelativeHumidity,

				E_Airflow = IvedDuom_E_Airflow,
				E_Temperature = IvedDuom_E_Temperature,
				E_RelativeHumidity = IvedDuom_E_RelativeHumidity,

				Width = IvedDuom_Width,
				Bypass = IvedDuom_Bypass,
				Season = sez,
				SelectedDimension = _counterflowCalc.Dimensions[IvedDuom_Type]
			};

			// Runs synchronously; any message codes it raises pass through the handler and land in
			// the field before the array is filled.
			rezultatas = _counterflowCalc.Calculate(ivedimoDuomenys);

			// Values use ToString with the current culture, so decimal separators in the strings
			// follow the host's locale settings.
			rezultatai[0] = rezultatas.BarometricPressure.ToString();
			rezultatai[1] = rezultatas.Bypass.ToString();
			rezultatai[2] = rezultatas.BlocksCount.ToString();
			rezultatai[3] = rezultatas.DE_Condansation.ToString();
			rezultatai[4] = rezultatas.DE_ExchangersEfficiencyDry.ToString();
			rezultatai[5] = rezultatas.DE_ExchangersEfficiencyWet.ToString();
			rezultatai[6] = rezultatas.DE_HeatRecoveryDry.ToString();
			rezultatai[7] = rezultatas.DE_HeatRecoveryWet.ToString();
			rezultatai[8] = rezultatas.DE_PressureDrop.ToString();
			rezultatai[9] = rezultatas.DE_VelocityFace.ToString();
			rezultatai[10] = rezultatas.DescriptionCode.ToString();
			rezultatai[11] = rezultatas.DS_Condansation.ToString();
			rezultatai[12] = rezultatas.DS_ExchangersEfficiencyDry.ToString();
			rezultatai[13] = rezultatas.DS_ExchangersEfficiencyWet.ToString();
			rezultatai[14] = rezultatas.DS_HeatRecoveryDry.ToString();
			rezultatai[15] = rezultatas.DS_HeatRecoveryWet.ToString();
			rezultatai[16] = rezultatas.DS_PressureDrop.ToString();
			rezultatai[17] = rezultatas.DS_VelocityFace.ToString();		
			rezultatai[18] = rezultatas.IE_ActualAirflow.ToString();
			rezultatai[19] = rezultatas.IE_EntalphyBeforeExchangers.ToString();
			rezultatai[20] = rezultatas.IE_RelativeHumidityBeforeExchanger.ToString();
			rezultatai[21] = rezultatas.IE_StandardAirflow.ToString();
			rezultatai[22] = rezultatas.IE_TemperatureBeforeHeatExchanger.ToString();
			rezultatai[23] = rezultatas.IE_WaterContentBeforeHeatExchanger.ToString();
			rezultatai[24] = rezultatas.InputWidth.ToString();
			rezultatai[25] = rezultatas.IS_ActualAirflow.ToString();
			rezultatai[26] = rezultatas.IS_EntalphyBeforeExchangers.ToString();
			rezultatai[27] = rezultatas.IS_RelativeHumidityBeforeExchanger.ToString();
			rezultatai[28] = rezultatas.IS_StandardAirflow.ToString();
			rezultatai[29] = rezultatas.IS_TemperatureBeforeHeatExchanger.ToString();
			rezultatai[30] = rezultatas.IS_WaterContentBeforeHeatExchanger.ToString();
			// This entry is a fixed constant, not read from the result, so it always reports SI
			// whatever the calculation did.
			rezultatai[31] = MeasurementSystem.SI.ToString();
			rezultatai[32] = rezultatas.OE_ActualAirflow.ToString();
			rezultatai[33] = rezultatas.OE_EntalphyAfterExchangers.ToString();
			rezultatai[34] = rezultatas.OE_RelativeHumidityAfterExchanger.ToString();
			rezultatai[35] = rezultatas.OE_TemperatureAfterHeatExchanger.ToString();
			rezultatai[36] = rezultatas.OE_WaterContentAfterHeatExchanger.ToString();
			rezultatai[37] = rezultatas.OS_ActualAirflow.ToString();
			rezultatai[38] = rezultatas.OS_EntalphyAfterExchangers.ToString();
			rezultatai[39] = rezultatas.OS_RelativeHumidityAfterExchanger.ToString();
			rezultatai[40] = rezultatas.OS_TemperatureAfterHeatExchanger.ToString();
			rezultatai[41] = rezultatas.OS_WaterContentAfterHeatExchanger.ToString();
			// Each call starts this field empty, so it holds this call's codes only. Each code is
			// followed by one space, so a non-empty value ends in a trailing space.
			rezultatai[42] = klaidosPranesimas;
			rezultatai[43] = rezultatas.Season.ToString();
			// Holds the name of the dimension actually used, which shows when an out-of-range type
			// index fell back to entry 0.
			rezultatai[44] = rezultatas.SelectedDimension.TypeName;
			rezultatai[45] = rezultatas.TotalPrice.ToString();
			rezultatai[46] = rezultatas.TotalWeight.ToString();
			rezultatai[47] = rezultatas.WeightPerBlock.ToString();
			rezultatai[48] = rezultatas.WidthOfSplit.ToString();

			return (rezultatai);
		}

		private void _counterflowCalc_OnMessageCodeListener(object sender, MessageCodeEventHandler e) {
			// Appends each code's text and a space in the order raised; codes X then Y give "X Y
			// ".
			klaidosPranesimas = klaidosPranesimas + e.Code.ToString() + " ";
		}
	}
}
