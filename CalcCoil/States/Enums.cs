using System;
using System.Collections.Generic;

namespace CalcCoil.States
{
    /// <summary>
    /// Тип теплоносителя
    /// </summary>
    public enum FluidType
    {
        /// <summary>
        /// Чистая вода
        /// </summary>
        CleanWater,
        /// <summary>
        /// Вода-этиленгликоль
        /// </summary>
        WaterEthylene,
        /// <summary>
        /// Вода-пропиленгликоль
        /// </summary>
        WaterPropylene,
        /// <summary>
        /// Хикул
        /// </summary>
        Hycool,
        /// <summary>
        /// Фризиум
        /// </summary>
        WaterFreezium,
        /// <summary>
        /// Вода-этанол
        /// </summary>
        WaterEthanol,
    };

    /// <summary>
    /// Вид гликоля
    /// </summary>
    public enum GlycolType
    {
        /// <summary>
        /// Без гликоля
        /// </summary>
        NoGlycol,
        /// <summary>
        /// Вода-этиленгликоль объемный
        /// </summary>
        WaterEthyleneVolume,
        /// <summary>
        /// Вода-этиленгликоль массовый
        /// </summary>
        WaterEthyleneMass,
        /// <summary>
        /// Вода-пропиленгликоль объемный
        /// </summary>
        WaterPropyleneVolume,
        /// <summary>
        /// Вода-пропиленгликоль массовый
        /// </summary>
        WaterPropyleneMass,
        /// <summary>
        /// Хикул
        /// </summary>
        Hycool30,
        /// <summary>
        /// Фризиум
        /// </summary>
        Freezium,
        /// <summary>
        /// Вода-этанол объемный
        /// </summary>
        WaterEthanolVolume,
        /// <summary>
        /// Вода-этанол массовый
        /// </summary>
        WaterEthanolMass,
    }

    /// <summary>
    /// Методика расчета
    /// </summary>
    public enum CalculationLevel
    {
        /// <summary>
        /// ZeroTolerance has the value 0, so default(CalculationLevel) yields it, not Standard.
        /// </summary>
        ZeroTolerance,
        Professional,
        Standard
    }

    /// <summary>
    /// Тип водяного теплообменника
    /// </summary>
    public enum CoilType
    {
        /// <summary>
        /// H2OM1 has the value 0 and is what an uninitialised CoilType holds. Adding a member
        /// anywhere but the end shifts the integers of the members after it.
        /// </summary>
        H2OM1,
        H2OM1CWT,
        H2OM1CDE,
        H2OM2,
        H2OM3,
        H2OM4,
        H2OM5,
        H2OM1CasingHousing
    }

    /// <summary>
    /// Тип геометрии
    /// </summary>
    public enum GeometryType
    {
        G1,
        G2,
        G3,
        /// <summary>
        /// Auto sits between G3 and G4, so it has the value 3, and G4 to G6 are 4 to 6. Numeric
        /// range checks such as "greater than G3" therefore also take in Auto, and moving Auto
        /// renumbers G4 to G6.
        /// </summary>
        Auto,
        G4,
        G5,
        G6
    }

    /// <summary>
    /// Тип фланца
    /// </summary>
    public enum FlangeType
    {
        /// <summary>
        /// L20 has the value 0, so a flange left unset reads as L20.
        /// </summary>
        L20,
        L30,
        L40
    }

    /// <summary>
    /// Назначение сторон инспекции
    /// </summary>
    public enum InspectionSide
    {
        /// <summary>
        /// R has the value 0, so a default InspectionSide is R.
        /// </summary>
        R,
        L,
        UP
    }

	/// <summary>
    /// Тип фреона
    /// </summary>
    public enum RefrigerantType
    {
        /// <summary>
        /// R410A has the value 0, so an unset refrigerant reads as R410A. New refrigerants go at
        /// the end so the existing integers stay the same.
        /// </summary>
        R410A,
        R407C,
        R404A,
        R22,
        R134A,
        R507A,
        R32,
        R513A,
        R1234YF,
        R454C,
        R290,
        R454B,
        R422D
    }
	
    /// <summary>
    /// Режим испарителя
    /// </summary>
    public enum RefrigerantStepsConfiguration
    {
        /// <summary>
        /// OneStep has the value 0 and is the default stage configuration.
        /// </summary>
        OneStep,
        TwoStepsIL,
        TwoStepsFC,
        ThreeStepsIL,
        FourStepsMC,
        SixStepsMC
    }

    /// <summary>
    /// AirTemperature has the value 0. The inline comments carry the meaning of each member, and
    /// the order fixes their integers.
    /// </summary>
    public enum InputtedParameterType
    {
        AirTemperature,    // Температура воздуха на входе
        Capacity,          // Тепловая мощность воздушного теплообменника
        RowsNumber,		   // Количество рядов
        WaterTemperature,  // Температура воды на входе
        WaterFlow,	       // Расход воды через теплообменник
    }

    /// <summary>
    /// Расчетные гидравлические учетные данные по количеству контуров воды в медных трубках 
    /// и расчетным значениям заглушек на случай многоконтурных приборов 
    /// </summary>
    public struct HydraulicWaterCircuits
    {
        /// <summary>
        /// Массив значений общего числа всех используемых в змеевике контуров.<para />
        /// Элементы, идущие один за другим (через элемент) соответствуют случаям входа потока по стороне R и L соответственно.<para />
        /// <i>Пример: </i> TotalCircuits[2] - значение общего числа контуров для случая входа потока по стороне R.
        /// </summary>
        public List<Int32> TotalCircuits;
        /// <summary>
        /// Массив значений числа прямых контуров в медных трубках.<para />
        /// Элементы, идущие один за другим (через элемент) соответствуют случаям входа потока по стороне R и L соответственно.<para />
        /// <i>Пример: </i> PrimaryCircuits[3] - значение числа прямых контуров для случая входа потока по стороне L.
        /// </summary>
        public List<Int32> PrimaryCircuits;
        /// <summary>
        /// Массив значений числа обратных контуров в медных трубках.<para />
        /// Элементы, идущие один за другим (через элемент) соответствуют случаям входа потока по стороне R и L соответственно.<para />
        /// <i>Пример: </i> SecondaryCircuits[0] - значение числа обратных контуров для случая входа потока по стороне R.
        /// </summary>
        public List<Int32> SecondaryCircuits;
        /// <summary>
        /// Массив значений заглушек прямых медных трубок.<para />
        /// Элементы, идущие один за другим (через 2 элемента), соответствуют случаям входа потока 
        /// по стороне R и L соответственно и 1-м, 2-м и 3-м рядам теплообменника.
        /// Выдаются без учета потерь в калачах, т.е. делятся на 1,993799 для круглых и 1,998778 для плоских.<para />
        /// <i>Пример: </i> TubesPerPrimaryCircuit[0] - значение числа прямых заглушек для случая 1-го ряда при входе потока по стороне R.
        /// </summary>
        public List<Int32> TubesPerPrimaryCircuit;
        /// <summary>
        /// Массив значений заглушек обратных медных трубок.<para />
        /// Элементы, идущие один за другим (через 2 элемента), соответствуют случаям входа потока 
        /// по стороне R и L соответственно и 1-м, 2-м и 3-м рядам теплообменника.
        /// Выдаются без учета потерь в калачах, т.е. делятся на 1,993799 для круглых и 1,998778 для плоских.<para />
        /// <i>Пример: </i> TubesPerSecondaryCircuit[3] - значение числа обратных заглушек для случая 3-го ряда прииходе потока по стороне L.
        /// </summary>
        public List<Int32> TubesPerSecondaryCircuit;
        /// <summary>
        /// Массив значений заглушек по осям X и Y (оси заданы в геометричнских условиях).<para />
        /// Элементы, идущие один за другим (через 3 элемента), соответствуют случаям 
        /// входа потока по стороне R и L соответственно и 1-му и 2-му ряду или оси X и оси Y соответственно, соотственно.
        /// <i>Пример: </i> BlankTubes[0] - значение числа заглушек для случая 1-го ряда при входе потока по стороне R.
        /// </summary>
        public List<Int32> BlankTubes;
    };
}
