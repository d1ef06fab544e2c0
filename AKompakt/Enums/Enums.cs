namespace AKompakt.Enums
{
    /// <summary>
    /// Unit types: Otk supply only, Recu and Cf recuperative, Rego a rotor, Rhp a rotor with a
    /// reversible heat pump.
    /// </summary>
    public enum AhuType
    {
        Otk,
        Recu,
        Cf,
        Rego,
        Rhp
    }

    public enum AhuClass
    {
        Standard
    }

    /// <summary>
    /// V vertical, H horizontal, as in unit names like Domekt-400V.
    /// </summary>
    public enum AhuVersion
    {
        V,
        H
    }

    public enum AhuHeater
    {
        None,
        Electric,
        Water
    }

    public enum AhuInspSide
    {
        R,
        L
    }

    public enum AhuMotor
    {
        Ac,
        Ec
    }

    public enum AhuController
    {
        None,
        C3,
        C4,
        C5,
        C6
    }

    /// <summary>
    /// The rotor's wave: None for a unit without a rotor, else the wave height of 1.5 or 1.9 mm.
    /// </summary>
    public enum RotorWave
    {
        None,
        W15,
        W19
    }

    public enum FilterClass
    {
        M5,
        F7
    }

    public enum FilterType
    {
        Panel,
        Bag
    }

    public enum AhuHeaterCooler
    {
        None,
        Electric,
        WaterDh,
        WaterChangeOver
    }

    public enum Typology
    {
        Supply,
        ExtractSupply
    }

    public enum DriveType
    {
        Induction,
        Brushless
    }

    public enum DomektHrsType
    {
        None,
        Recuperative,
        Regenerative
    }

    public enum ControlTypology
    {
        VAV,
        CAV
    }
}
