namespace CalcCoil
{
    /// <summary>
    /// Тип подключения 3-ходового вентиля ППУ
    /// </summary>
    public enum PPUValveType
    {
        /// <summary>
        /// Подмес через тройник
        /// </summary>
        TwoWay,
        /// <summary>
        /// Линейный 3-х ходовой вентиль
        /// </summary>
        ThreeWay,
        /// <summary>
        /// Minikit has the value 2. Values follow declaration order, so a member added above it
        /// would renumber it wherever the integer is stored or compared.
        /// </summary>
        Minikit,
    };

    /// <summary>
    /// Структура хранит расчетные данные по работе связки насос+вентиль для 3-ходового вентиля ППУ.
    /// </summary>
    public struct Ppu3wayData
    {
        /// <summary>
        /// Псевдоним насоса. Строка, используемая только при отображении в интерфейсе.
        /// </summary>
        public string PumpNameAlias;
        /// <summary>
        /// Полное название насоса (напр. "Grundfos UPM3 Auto L 15-100"). 
        /// По факту (с некоторого времени) === PumpCode.
        /// </summary>
        public string PumpName;
        /// <summary>
        /// Код насоса (напр. "PUMP_1", "PUMP_UPM3_25"). Неизменное внутреннее значение.
        /// </summary>
        public string PumpCode;
        /// <summary>
        /// Коэффициенты производительности для связки насоса (напр. Grundfos UPS 15/60) и 3-ходового вентиля (индекса -и).
        /// </summary>
        public double[] PumpCoefficients;
        /// <summary>
        /// Максимальный расход через связку насоса (напр. Wilo Stratos Para 30/1-12) и 3-ходового вентиля (условного прохода -и).
        /// </summary>
        public double MaxFlow;
    }
}
