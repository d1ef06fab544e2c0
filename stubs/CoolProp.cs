// Stand-in for the CoolProp humid-air function HAPropsSI, called by PriroTor (003). Only the
// output and input pairs PriroTor asks for, from standard psychrometric formulas: the inputs are
// the temperature "T" (K), then the relative humidity "R" (fraction) or the humidity ratio "W"
// (kg/kg dry air), then the pressure "P" (Pa). Enthalpies are per kg dry air from 0 °C.
using System;

public static class CoolProp
{
    public static double HAPropsSI(string output, string name1, double value1, string name2, double value2, string name3, double value3)
    {
        if (name1 != "T" || name3 != "P" || (name2 != "R" && name2 != "W"))
            throw new ArgumentException("Unsupported inputs: " + name1 + ", " + name2 + ", " + name3);
        double temperature = value1 - 273.15, pressure = value3;
        double saturation = temperature < 0
            ? 611.2 * Math.Exp(22.46 * temperature / (272.62 + temperature))
            : 611.2 * Math.Exp(17.62 * temperature / (243.12 + temperature));
        double ratio = name2 == "W" ? value2 : 0.621945 * value2 * saturation / (pressure - value2 * saturation);
        switch (output)
        {
            case "W": return ratio;
            case "R": return ratio * pressure / (0.621945 + ratio) / saturation;
            case "H":
            case "Hda": return 1006 * temperature + ratio * (2501000 + 1860 * temperature);
            case "cp": return 1006 + 1860 * ratio;
            case "Vha": return 287.042 * value1 * (1 + 1.607858 * ratio) / pressure / (1 + ratio);
        }
        throw new ArgumentException("Unsupported output: " + output);
    }
}
