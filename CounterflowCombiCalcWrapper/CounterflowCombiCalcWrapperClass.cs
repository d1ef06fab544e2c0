/*
 * Exposes a calculation from the DALBEBEX library to COM clients. A caller passes S_ and E_
 * airflow, temperature and relative humidity, a width, a season flag and a model number, and gets
 * back a fixed-layout array of 49 strings. Each call builds a fresh calculator with
 * EvneTiaPlatformBuilder and hooks its OnMessageSent event to a handler that stores the message
 * code in a field. It then runs Calculate on an input object and copies the result fields into
 * positional array slots. The field is reset before the calculation, so slot 42 reflects only that
 * call's messages.
 */
using DALBEBEX;
using DALBEBEX.Abstracts;
using DALBEBEX.Entities;
using DALBEBEX.Enums;
using System;
using System.Runtime.InteropServices;

namespace CounterflowCombiCalcWrapper
{
	/// <summary>
	/// ClassInterfaceType.None generates no class interface, so COM clients reach the method only
	/// through ICounterflowCombiCalcWrapper; the Guid is the class identifier they register and
	/// create it by.
	/// </summary>
	[Guid("F31BE13B-3E6E-43F2-ADE0-0775AFBE3CDB")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class CounterflowCombiCalcWrapperClass : ICounterflowCombiCalcWrapper
	{
		[ComVisible(true)]
		public string[] IvedimoDuomenys(double IvedDuom_S_Airflow, int IvedDuom_S_Temperature, int IvedDuom_S_RelativeHumidity, double IvedDuom_E_Airflow, int IvedDuom_E_Temperature, int IvedDuom_E_RelativeHumidity, double IvedDuom_Width, bool IvedDuom_Season, int IvedDuom_Type)
		{
			// A new calculator is built on every call, so the event subscription below never
			// accumulates across calls.
			ICounterflowCombiCalculator counterflowCombiCalculator = new EvneTiaPlatformBuilder().Build();
			// Subscribed before Calculate so that any message raised during the calculation
			// reaches the handler.
			counterflowCombiCalculator.OnMessageSent += counterflowCombiCalculator_OnMessageSent;
			klaidosPranesimas = "";

			// Slots 0 to 48 form a positional contract with the COM caller; moving or inserting an
			// entry shifts every later index.
			string[] indeksuMasyvas = new string[49];
			Season varSeason = Season.WINTER;

			// true selects SUMMER and false selects WINTER; one of the two branches always
			// overwrites the initial WINTER assignment.
			if (IvedDuom_Season)
			{
				varSeason = Season.SUMMER;
			}
			else
			{
				varSeason = Season.WINTER;
			}

			// Bypass type and material are fixed here and cannot be set by the caller.
			var ivedimoDuomenys = new EvneTiaInputData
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
			EvneTiaMResultData rezultatas = counterflowCombiCalculator.Calculate(ivedimoDuomenys);

            indeksuMasyvas[0] = rezultatas.BarometricPressure.Value.ToString();
            // Slot 1 is always the constant "0", not a result value.
            indeksuMasyvas[1] = "0";
			indeksuMasyvas[2] = rezultatas.NumberOfBlocks.ToString();
			indeksuMasyvas[3] = rezultatas.DE_Condansation.Value.ToString();
			indeksuMasyvas[4] = rezultatas.DE_ExchangeEfficiencyDry.Value.ToString();
			indeksuMasyvas[5] = rezultatas.DE_ExchangeEfficiencyWet.Value.ToString();
			indeksuMasyvas[6] = rezultatas.DE_HeatRecoveryDry.Value.ToString();
			indeksuMasyvas[7] = rezultatas.DE_HeatRecoveryWet.Value.ToString();
			indeksuMasyvas[8] = rezultatas.DE_PressureDrop.Value.ToString();
			indeksuMasyvas[9] = rezultatas.DE_VelocityFace.Value.ToString();
			indeksuMasyvas[10] = rezultatas.DescriptionCode.ToString();
			indeksuMasyvas[11] = rezultatas.DS_Condansation.Value.ToString();
			indeksuMasyvas[12] = rezultatas.DS_ExchangeEfficiencyDry.Value.ToString();
			indeksuMasyvas[13] = rezultatas.DS_ExchangeEfficiencyWet.Value.ToString();
			indeksuMasyvas[14] = rezultatas.DS_HeatRecoveryDry.Value.ToString();
			indeksuMasyvas[15] = rezultatas.DS_HeatRecoveryWet.Value.ToString();
			indeksuMasyvas[16] = rezultatas.DS_PressureDrop.Value.ToString();
			indeksuMasyvas[17] = rezultatas.DS_VelocityFace.Value.ToString();
			indeksuMasyvas[18] = rezultatas.IE_ActualAirflow.Value.ToString();
			indeksuMasyvas[19] = rezultatas.IE_EnthalpyBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[20] = rezultatas.IE_RelativeHumidityBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[21] = rezultatas.IE_StandardAirflow.Value.ToString();
			indeksuMasyvas[22] = rezultatas.IE_TemperatureBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[23] = rezultatas.IE_WaterContentBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[24] = rezultatas.InitialWidth.Value.ToString();
			indeksuMasyvas[25] = rezultatas.IS_ActualAirflow.Value.ToString();
			indeksuMasyvas[26] = rezultatas.IS_EnthalpyBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[27] = rezultatas.IS_RelativeHumidityBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[28] = rezultatas.IS_StandardAirflow.Value.ToString();
			indeksuMasyvas[29] = rezultatas.IS_TemperatureBeforeHeatExchange.Value.ToString();
			indeksuMasyvas[30] = rezultatas.IS_WaterContentBeforeHeatExchange.Value.ToString();
			// Slot 31 is always the literal "SI", whatever the result holds.
			indeksuMasyvas[31] = "SI";
			indeksuMasyvas[32] = rezultatas.OE_ActualAirflow.Value.ToString();
			indeksuMasyvas[33] = rezultatas.OE_EnthalpyAfterHeatExchange.Value.ToString();
			indeksuMasyvas[34] = rezultatas.OE_RelativeHumidityAfterHeatExchange.Value.ToString();
			indeksuMasyvas[35] = rezultatas.OE_TemperatureAfterHeatExchange.Value.ToString();
			indeksuMasyvas[36] = rezultatas.OE_WaterContentAfterHeatExchange.Value.ToString();
			indeksuMasyvas[37] = rezultatas.OS_ActualAirflow.Value.ToString();
			indeksuMasyvas[38] = rezultatas.OS_EnthalpyAfterHeatExchange.Value.ToString();
			indeksuMasyvas[39] = rezultatas.OS_RelativeHumidityAfterHeatExchange.Value.ToString();
			indeksuMasyvas[40] = rezultatas.OS_TemperatureAfterHeatExchange.Value.ToString();
			indeksuMasyvas[41] = rezultatas.OS_WaterContentAfterHeatExchange.Value.ToString();
			// Holds the last message code raised by this call, or an empty string if none was
			// raised; the field is cleared at the start of each call.
			indeksuMasyvas[42] = klaidosPranesimas;
			indeksuMasyvas[43] = rezultatas.Season.ToString();
			indeksuMasyvas[44] = rezultatas.BypassType.ToString();
			// TotalPrice is converted directly, unlike the neighbouring fields, which are read
			// through Value.
			indeksuMasyvas[45] = rezultatas.TotalPrice.ToString();
			indeksuMasyvas[46] = rezultatas.TotalWeight.Value.ToString();
			indeksuMasyvas[47] = rezultatas.WeightPerBlock.Value.ToString();
			indeksuMasyvas[48] = rezultatas.EachBlockWidth.Value.ToString();
            return indeksuMasyvas;
		}
		/// <summary>
		/// Overwrites the field on each message, so when several messages arrive only the last code
		/// survives.
		/// </summary>
		private void counterflowCombiCalculator_OnMessageSent(object sender, MessageSentEventArgs e)
		{
			klaidosPranesimas = e.Result.Code.ToString();
		}

		/// <summary>
		/// Instance state shared between IvedimoDuomenys and the handler; all calls on the same
		/// wrapper object use the same field.
		/// </summary>
		private string klaidosPranesimas = "";
	}
}
