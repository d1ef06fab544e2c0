using CounterflowCombiCalc.Enums;

namespace CounterflowCombiCalc.Entities
{
    /// <summary>
    /// Измеряемая величина
    /// </summary>
    public class MeasureValue
    {
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Префикс измеряемой величина
        /// </summary>
        public string DisplayPrefix { get; internal set; }

        /// <summary>
        /// Система измерения
        /// </summary>
        public MeasurementSystem System { get; set; }

        /// <summary>
        /// Тип измерений
        /// </summary>
        public MeasurementType Type { get; set; }
    }
}
