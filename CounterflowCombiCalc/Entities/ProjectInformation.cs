namespace CounterflowCombiCalc.Entities
{
    /// <summary>
    /// Информация о проекте
    /// </summary>
    public sealed class ProjectInformation
    {
        /// <summary>
        /// Наименование проекта
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Заказ (заказчик)
        /// </summary>
        public string Customer { get; set; }
    }
}
