/*
 * Holds one set of calculation results as a plain property bag, with no logic apart from two
 * derived totals. Most numeric results are MValue properties whose MeasureType attribute pairs
 * each one with a quantity kind and a unit label. Values repeat across the IS, OS, IE and OE
 * airflow groups and the DS and DE groups. TotalWeight and TotalPrice are worked out on each read
 * from BlocksCount and the per-block figures, so they follow any later change to those inputs.
 */
using CounterflowCalc.Entities.Attributes;
using CounterflowCalc.Helper;
using CounterflowCalc.Enums;

namespace CounterflowCalc.Entities
{
    public class PIMResultData
    {
		
		public ProjectInformation ProjectInfo { get; set; }
	    
		public Season Season { get; set; }
		
		public Dimension SelectedDimension { get; set; }

		/// <summary>
		/// The attribute gives the quantity kind and the unit text for this value, here a pressure
		/// in "Pa".
		/// </summary>
		[MeasureType(MConvertor.MType.PRESSURE, "Pa")]
		public MValue BarometricPressure { get; set; }

        public string DescriptionCode { get; set; }

		/// <summary>
		/// Both totals below scale with this count, so zero gives zero totals and a negative count
		/// gives negative totals.
		/// </summary>
		public int BlocksCount { get; set; }

		[MeasureType(MConvertor.MType.LENGHT, "mm")]
		public MValue WidthOfSplit { get; set; }

		[MeasureType(MConvertor.MType.LENGHT, "mm")]
		public MValue InputWidth { get; set; }

		[MeasureType(MConvertor.MType.LENGHT, "mm")]
		public MValue Bypass { get; set; }

		[MeasureType(MConvertor.MType.WEIGHT, "kg")]
		public MValue WeightPerBlock { get; set; }
		
		/// <summary>
		/// Recomputed on every read, never stored; for example 3 blocks with WeightPerBlock.Value
		/// 12.5 gives 37.5. It throws a NullReferenceException if WeightPerBlock has not been set.
		/// </summary>
		public double TotalWeight
		{
			get { return BlocksCount * WeightPerBlock.Value; }
		}

		public decimal PricePerBlock { get; set; }
		
		/// <summary>
		/// The int count is widened to decimal before multiplying, so 4 blocks at 250.00 gives
		/// exactly 1000.00. Decimal multiplication throws OverflowException rather than wrapping if
		/// the product is out of range.
		/// </summary>
		public decimal TotalPrice
		{
			get { decimal temp = BlocksCount * PricePerBlock; return (decimal)temp; }
		}

		public PriceLicense License { get; set; }

		[MeasureType(MConvertor.MType.AIRFLOW, "m³/h")]
		public MValue IS_StandardAirflow { get; set; }

		[MeasureType(MConvertor.MType.AIRFLOW, "m³/h")]
		public MValue IS_ActualAirflow { get; set; }
		
		[MeasureType(MConvertor.MType.TEMPERATURE, "°C")]
		public MValue IS_TemperatureBeforeHeatExchanger { get; set; }
		
		[MeasureType(MConvertor.MType.HUMIDITY, "g/kg")]
		public MValue IS_WaterContentBeforeHeatExchanger { get; set; }
		
		/// <summary>
		/// Unlike its neighbours, this humidity is a bare double with no MeasureType attribute, so
		/// it carries no unit label.
		/// </summary>
		public double IS_RelativeHumidityBeforeExchanger { get; set; }
		
		[MeasureType(MConvertor.MType.ENTALPHY, "kJ/kg")]
		public MValue IS_EntalphyBeforeExchangers { get; set; }
		
		[MeasureType(MConvertor.MType.AIRFLOW, "m³/h")]
		public MValue OS_ActualAirflow { get; set; }
		
		[MeasureType(MConvertor.MType.TEMPERATURE, "°C")]
		public MValue OS_TemperatureAfterHeatExchanger { get; set; }

		[MeasureType(MConvertor.MType.HUMIDITY, "g/kg")]
		public MValue OS_WaterContentAfterHeatExchanger { get; set; }
		
		public double OS_RelativeHumidityAfterExchanger { get; set; }
		
		[MeasureType(MConvertor.MType.ENTALPHY, "kJ/kg")]
		public MValue OS_EntalphyAfterExchangers { get; set; }
		
		[MeasureType(MConvertor.MType.AIRFLOW, "m³/h")]
		public MValue IE_StandardAirflow { get; set; }

		[MeasureType(MConvertor.MType.AIRFLOW, "m³/h")]
		public MValue IE_ActualAirflow { get; set; }
		
		[MeasureType(MConvertor.MType.TEMPERATURE, "°C")]
		public MValue IE_TemperatureBeforeHeatExchanger { get; set; }
		
		[MeasureType(MConvertor.MType.HUMIDITY, "g/kg")]
		public MValue IE_WaterContentBeforeHeatExchanger { get; set; }

		public double IE_RelativeHumidityBeforeExchanger { get; set; }
		
		[MeasureType(MConvertor.MType.ENTALPHY, "kJ/kg")]
		public MValue IE_EntalphyBeforeExchangers { get; set; }
		
		[MeasureType(MConvertor.MType.AIRFLOW, "m³/h")]
		public MValue OE_ActualAirflow { get; set; }
		
		[MeasureType(MConvertor.MType.TEMPERATURE, "°C")]
		public MValue OE_TemperatureAfterHeatExchanger { get; set; }

		[MeasureType(MConvertor.MType.HUMIDITY, "g/kg")]
		public MValue OE_WaterContentAfterHeatExchanger { get; set; }
		
		public double OE_RelativeHumidityAfterExchanger { get; set; }
		
		[MeasureType(MConvertor.MType.ENTALPHY, "kJ/kg")]
		public MValue OE_EntalphyAfterExchangers { get; set; }
		
		[MeasureType(MConvertor.MType.SPEED, "m/s")]
		public MValue DS_VelocityFace { get; set; }
		
		[MeasureType(MConvertor.MType.PRESSURE, "Pa")]
		public MValue DS_PressureDrop { get; set; }

		/// <summary>
		/// The dry and wet efficiencies are bare doubles without a unit attribute, unlike the heat
		/// recovery values that follow.
		/// </summary>
		public double DS_ExchangersEfficiencyDry { get; set; }

		public double DS_ExchangersEfficiencyWet { get; set; }
		
		[MeasureType(MConvertor.MType.POWER, "kW")]
		public MValue DS_HeatRecoveryDry { get; set; }

		[MeasureType(MConvertor.MType.POWER, "kW")]
		public MValue DS_HeatRecoveryWet { get; set; }
		
		[MeasureType(MConvertor.MType.SPEED, "m/s")]
		public MValue DE_VelocityFace { get; set; }
		
		[MeasureType(MConvertor.MType.PRESSURE, "Pa")]
		public MValue DE_PressureDrop { get; set; }

		public double DE_ExchangersEfficiencyDry { get; set; }

		public double DE_ExchangersEfficiencyWet { get; set; }
		
		[MeasureType(MConvertor.MType.POWER, "kW")]
		public MValue DE_HeatRecoveryDry { get; set; }

		[MeasureType(MConvertor.MType.POWER, "kW")]
		public MValue DE_HeatRecoveryWet { get; set; }
		
		/// <summary>
		/// Both condensation values carry the CONDANSATION kind with the unit label "kg/h", one for
		/// each of the DS and DE groups.
		/// </summary>
		[MeasureType(MConvertor.MType.CONDANSATION, "kg/h")]
		public MValue DS_Condansation { get; set; }

		[MeasureType(MConvertor.MType.CONDANSATION, "kg/h")]
		public MValue DE_Condansation { get; set; }
    }
}
