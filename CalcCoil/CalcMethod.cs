/// <summary>
/// Способ расчета
/// </summary>
internal enum CalcMethod
{
    /// <summary>
    /// MaxEfficiency has the value 0, so an unset CalcMethod field or default(CalcMethod) selects
    /// it rather than LimitHydraulicPD.
    /// </summary>
    MaxEfficiency,
    LimitHydraulicPD
}
