using CounterflowCalc.Entities.Attributes;
using CounterflowCalc.Enums;
using CounterflowCalc.Helper;

namespace CounterflowCalc.Entities
{
    /// <summary>
    /// Holds one sizing request; the attributes tie each numeric property to the unit it is entered
    /// in.
    /// </summary>
    public class PIInputData
    {
        /// <summary>
        /// Gibt oder setzt die Anlagenbreite in Millimetern an
        /// </summary>
        [MeasureType(MConvertor.MType.LENGHT, "mm")]
        public double Width {get; set;}

        /// <summary>
        /// Gibt oder setzt den Bypass in Millimetern an
        /// </summary>
        [MeasureType(MConvertor.MType.LENGHT, "mm")]
        public double Bypass { get; set; }

        /// <summary>
        /// Gibt oder setzt die Jahreszeit (WT/ST) an
        /// </summary>
        public Season Season { get; set; }

        /// <summary>
        /// Gibt oder setzt die ausgewählte Dimensionierung an
        /// </summary>
        public Dimension SelectedDimension { get; set; }

        /// <summary>
        /// Gibt oder setzt die fortlaufende Zahl der ausgewählten Dimensionierung an
        /// </summary>
        public int SelectedDimensionNumber { get; set; }

        #region Zuluft
        /// <summary>
        /// Gibt oder setzt den Zuluftstrom an
        /// </summary>
        [MeasureType(MConvertor.MType.AIRFLOW, "m³/h")]
        public double S_Airflow { get; set; }

        /// <summary>
        /// Gibt oder setzt die Zulufttemperatur an
        /// </summary>
        [MeasureType(MConvertor.MType.TEMPERATURE, "°C")]
        public int S_Temperature { get; set; }

        /// <summary>
        /// Carries no measure attribute, unlike the airflow and temperature beside it, so no unit
        /// is declared for it.
        /// </summary>
        public double S_RelativeHumidity { get; set; }
        #endregion

        #region Ablauf
        /// <summary>
        /// Gibt oder setzt den Ablaufstrom an
        /// </summary>
        [MeasureType(MConvertor.MType.AIRFLOW, "m³/h")]
        public double E_Airflow{ get; set; }

        /// <summary>
        /// Gibt oder setzt die Ablauftemperatur an
        /// </summary>
        [MeasureType(MConvertor.MType.TEMPERATURE, "°C")]
        public int E_Temperature { get; set; }

        /// <summary>
        /// Carries no measure attribute either, matching the supply humidity.
        /// </summary>
        public double E_RelativeHumidity { get; set; }
        #endregion
    }
}
