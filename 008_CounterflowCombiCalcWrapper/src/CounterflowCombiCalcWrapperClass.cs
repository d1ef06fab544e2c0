using DALBEBEX;
using DALBEBEX.Abstracts;
using DALBEBEX.Entities;
using DALBEBEX.Enums;
using System;
using System.Runtime.InteropServices;

namespace CounterflowCombiCalcWrapper
{
	/// <summary>
	/// COM class exposed only through ICounterflowCombiCalcWrapper; with ClassInterfaceType.None,
	/// late-bound callers reach IvedimoDuomenys only via that interface's dispatch IDs.
	/// </summary>
	[Guid("F31BE13B-3E6E-43F2-ADE0-0775AFBE3CDB")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class CounterflowCombiCalcWrapperClass : ICounterflowCombiCalcWrapper
	{
		/// <summary>
		/// Returns 49 strings whose positions are the contract with the COM caller, so inserting or
		/// reordering slots shifts every later value.
		/// </summary>
		[ComVisible(true)]
		public string[] IvedimoDuomenys(double IvedDuom_S_Airflow, int IvedDuom_S_Temperature, int IvedDuom_S_RelativeHumidity, double IvedDuom_E_Airflow, int IvedDuom_E_Temperature, int IvedDuom_E_RelativeHumidity, double IvedDuom_Width, bool IvedDuom_Season, int IvedDuom_Type)
		{
			// A fresh calculator is built per call, and its handler is attached before Calculate
			// so messages raised during the calculation reach this object.
			ICounterflowCombiCalculator counterflowCombiCalculator = new EvneTiaPlatformBuilder().Build();
			counterflowCombiCalculator.OnMessageSent += p_OnMessageSent;
			klaidosPranesimas = "";

			// Slots 1 and 31 hold constants ("0" and "SI") rather than results; keep them so the
			// caller's indexes stay aligned.
			string[] indeksuMasyvas = new string[49];
			Season varSeason = Season.WINTER;

			// true selects summer and false selects winter; the initial winter value is never left
			// in place by either branch.
			if (IvedDuom_Season)
			{
				varSeason = Season.SUMMER;
			}
			else
			{
				varSeason = Season.WINTER;
			}

			var calc = new EvneTiaInputData
			{
				S_Airflow = IvedDuom_S_Airflow,
				S_Temperature = IvedDuom_S_Temperature,
				S_RelativeHumidity = IvedDuom_S_RelativeHumidity,
				E_Airflow = IvedDuom_E_Airflow,				
				E_Temperature = IvedDuom_E_Temperature,
				E_RelativeHumidity = IvedDuom_E_RelativeHumidity,
				Width = IvedDuom_Width,
				Season = varSeason,
				ModelNumber = IvedDuom_Type,
				BypassType = BypassType.WITHOUT,
				MaterialType = MaterialType.PLAIN_ALUMINIUM,
            };
			// Every nullable result below is read through Value, so a null in any of them throws
			// and the caller gets no array.
			EvneTiaMResultData vrd = counterflowCombiCalculator.Calculate(calc);

            indeksuMasyvas[0] = vrd.BarometricPressure.Value.ToString();
            indeksuMasyvas[1] = "0";
			indeksuMasyvas[2] = vrd.NumberOfBlocks.ToString();
			indeksuMasyvas[3] = vrd.DE_Condansation.Value.ToString();
			indeksuMasyvas[4] = vrd.DE_ExchangeEfficiencyDry.Value.ToString();
			indeksuMasyvas[5] = vrd.DE_ExchangeEfficiencyWet.Value.ToString();
			indeksuMasyvas[6] = vrd.DE_HeatRecoveryDry.Value.ToString();
			indeksuMasyvas[7] = vrd.DE_HeatRecoveryWet.Value.ToString();
			indeksuMasyvas[8] = vrd.DE_PressureDrop.Value.ToString();
			indeksuMasyvas[9] = vrd.DE_VelocityFace.Value.ToString();
			indeksuMasyvas[10] = vrd.DescriptionCode.ToString();
			indeksuMasyvas[11] = vrd.DS_Condansation.Value.ToString();
			indeksuMasyvas[12] = vrd.DS_ExchangeEfficiencyDry.Value.ToString();
			indeksuMasyvas[13] = vrd.DS_ExchangeEfficiencyWet.Value.ToString();
			indeksuMasyvas[14] = vrd.DS_HeatRecoveryDry.Value.ToString();
			indeksuMasyvas[15] = vrd.DS_HeatRecoveryWet.Value.ToString();
			indeksuMasyvas[16] = vrd.DS_PressureDrop.Value.ToString();
			indeksuMasyvas[17] = vrd.DS_VelocityFace.Value.ToString();
			indeksuMasyvas[18] = vrd.IE_ActualAirflow.Value.ToString();
			indeksuMasyvas[19] = vrd.IE_EnthalpyBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[20] = vrd.IE_RelativeHumidityBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[21] = vrd.IE_StandardAirflow.Value.ToString();
			indeksuMasyvas[22] = vrd.IE_TemperatureBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[23] = vrd.IE_WaterContentBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[24] = vrd.InitialWidth.Value.ToString();
			indeksuMasyvas[25] = vrd.IS_ActualAirflow.Value.ToString();
			indeksuMasyvas[26] = vrd.IS_EnthalpyBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[27] = vrd.IS_RelativeHumidityBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[28] = vrd.IS_StandardAirflow.Value.ToString();
			indeksuMasyvas[29] = vrd.IS_TemperatureBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[30] = vrd.IS_WaterContentBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[31] = "SI";
			indeksuMasyvas[32] = vrd.OE_ActualAirflow.Value.ToString();
			indeksuMasyvas[33] = vrd.OE_EnthalpyAfterHeatExchange.Value.ToString();
			indeksuMasyvas[34] = vrd.OE_RelativeHumidityAfterHeatExchange.Value.ToString();
			indeksuMasyvas[35] = vrd.OE_TemperatureAfterHeatExchange.Value.ToString();
			indeksuMasyvas[36] = vrd.OE_WaterContentAfterHeatExchange.Value.ToString();
			indeksuMasyvas[37] = vrd.OS_ActualAirflow.Value.ToString();
			indeksuMasyvas[38] = vrd.OS_EnthalpyAfterHeatExchange.Value.ToString();
			indeksuMasyvas[39] = vrd.OS_RelativeHumidityAfterHeatExchange.Value.ToString();
			indeksuMasyvas[40] = vrd.OS_TemperatureAfterHeatExchange.Value.ToString();
			indeksuMasyvas[41] = vrd.OS_WaterContentAfterHeatExchange.Value.ToString();
			// Holds the last message code raised by this call, or an empty string if none was
			// raised; the field is cleared at the start of each call.
			indeksuMasyvas[42] = klaidosPranesimas;
			indeksuMasyvas[43] = vrd.Season.ToString();
			indeksuMasyvas[44] = vrd.BypassType.ToString();
			indeksuMasyvas[45] = vrd.TotalPrice.ToString();
			indeksuMasyvas[46] = vrd.TotalWeight.Value.ToString();
			indeksuMasyvas[47] = vrd.WeightPerBlock.Value.ToString();
			indeksuMasyvas[48] = vrd.EachBlockWidth.Value.ToString();
            return indeksuMasyvas;
		}
		/// <summary>
		/// Keeps only the most recent message code; earlier messages within the same calculation
		/// are overwritten.
		/// </summary>
		private void p_OnMessageSent(object sender, MessageSentEventArgs e)
		{
			klaidosPranesimas = e.Result.Code.ToString();
		}

		private string klaidosPranesimas = "";
	}
}
