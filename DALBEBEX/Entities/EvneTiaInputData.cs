/*
 * Holds the inputs for one selection: width and bypass lengths, bypass type, material, season,
 * model number, a standard-airflow flag, project info, and two sets of airflow, temperature and
 * relative humidity prefixed S_ and E_. The PhysicalQuantity attributes mark which numbers are
 * lengths, airflows or temperatures. The chosen model is kept apart from the public properties and
 * reached only through the internal SetModel and GetModel pair.
 */
using DALBEBEX.Enums;
using DALBEBEX.Entities.Attributes;
using DALBEBEX.Helper.Converter.Enums;

namespace DALBEBEX.Entities
{
    public class EvneTiaInputData
    {
		private double width;
		private double bypass;
		private BypassType bypassType;
		private MaterialType materialType;
		private Season season;
		private int modelNumber;
		private bool useStandardAirflow;
		private EvneTiaProjectInfo projectInfo;

		/// <summary>
		/// Tagged as a length so the value is read as a length quantity, unlike the plain numeric
		/// properties below.
		/// </summary>
		[PhysicalQuantity(PhysicalQuantityType.LENGTH)]
		public double Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}

		[PhysicalQuantity(PhysicalQuantityType.LENGTH)]
		public double Bypass
		{
			get
			{
				return bypass;
			}
			set
			{
				bypass = value;
			}
		}

		public BypassType BypassType
		{
			get
			{
				return bypassType;
			}
			set
			{
				bypassType = value;
			}
		}

		public MaterialType MaterialType
		{
			get
			{
				return materialType;
			}
			set
			{
				materialType = value;
			}
		}

		public Season Season
		{
			get
			{
				return season;
			}
			set
			{
				season = value;
			}
		}

		public int ModelNumber
		{
			get
			{
				return modelNumber;
			}
			set
			{
				modelNumber = value;
			}
		}

		public bool UseStandardAirflow
		{
			get
			{
				return useStandardAirflow;
			}
			set
			{
				useStandardAirflow = value;
			}
		}

		public EvneTiaProjectInfo ProjectInfo
		{
			get
			{
				return projectInfo;
			}
			set
			{
				projectInfo = value;
			}
		}

		[PhysicalQuantity(PhysicalQuantityType.AIRFLOW)]
		public double S_Airflow { get; set; }
		[PhysicalQuantity(PhysicalQuantityType.TEMPERATURE)]
		public double S_Temperature { get; set; }
		/// <summary>
		/// Carries no PhysicalQuantity attribute, unlike the airflow and temperature values beside
		/// it, so it has no unit quantity attached.
		/// </summary>
		public double S_RelativeHumidity { get; set; }
		[PhysicalQuantity(PhysicalQuantityType.AIRFLOW)]
		public double E_Airflow { get; set; }
		[PhysicalQuantity(PhysicalQuantityType.TEMPERATURE)]
		public double E_Temperature { get; set; }
		public double E_RelativeHumidity { get; set; }

        /// <summary>
        /// Not a property, so it is left out of anything that walks public properties; it stays
        /// null until SetModel is called.
        /// </summary>
        EvneTiaModel selectedModel;
				
        internal void SetModel(EvneTiaModel value){
            selectedModel=value;
        }

        internal EvneTiaModel GetModel()
        {
            return selectedModel;
        }
   }
}
