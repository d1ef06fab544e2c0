namespace CounterflowCombiCalc.Entities
{
  using CounterflowCombiCalc.Enums;

  /// <summary>
  /// The input data.
  /// </summary>
  public class InputData
  {
    /// <summary>
    /// The width [mm].
    /// </summary>
    public double Width { get; set; }

    /// <summary>
    /// The season.
    /// </summary>
    public Season Season { get; set; }

    /// <summary>
    /// The type.
    /// </summary>
    public Dimension Type { get; set; }

    /// <summary>
    /// The supply air flow [m³/s].
    /// </summary>
    public double S_Airflow { get; set; }

    /// <summary>
    /// The supply air temperature [°C].
    /// </summary>
    public int S_Temperature { get; set; }

    /// <summary>
    /// The supply air relative humidity [%].
    /// </summary>
    public int S_RelativeHumidity { get; set; }

    /// <summary>
    /// The exhaust air flow [m³/s].
    /// </summary>
    public double E_Airflow { get; set; }

    /// <summary>
    /// The exhaust air temperature [°C].
    /// </summary>
    public int E_Temperature { get; set; }
    
    /// <summary>
    /// The exhaust air relative humidity [%].
    /// </summary>
    public int E_RelativeHumidity { get; set; }
  }
}
