namespace AKompakt.Classes
{
    using AKompakt.Enums;

    /// <summary>
    /// The heater or cooler of one season: its type and its air pressure drop (Pa).
    /// </summary>
    public class HeaterCoolerData
    {
        public AhuHeaterCooler HeaterCoolerType { get; set; }
        public double AirPressDrop { get; set; }
    }

    /// <summary>
    /// The water cooler: its connection size ("0" none) and air pressure drop (Pa).
    /// </summary>
    public class WaterCoolerData
    {
        public string ConnectionSize { get; set; } = "0";
        public double AirPressDrop { get; set; }
    }

    /// <summary>
    /// The duct change-over coil: its connection size ("0" none) and air pressure drop (Pa).
    /// </summary>
    public class DuctChangeoverDhcwData
    {
        public string ConnectionSize { get; set; } = "0";
        public double AirPressDrop { get; set; }
    }

    /// <summary>
    /// The pump and valve unit.
    /// </summary>
    public class PpuData
    {
    }

    /// <summary>
    /// The pre-heater.
    /// </summary>
    public class PreHeaterData
    {
    }

    /// <summary>
    /// The freon DX coil.
    /// </summary>
    public class FreonDxData
    {
    }
}
