using System.Collections.Generic;

namespace PriroTor
{
    /// <summary>
    /// Wheel models, drives, mass fits, standard density and price tables read by Calculation.
    /// The maker's tables are not in the code: these are working values in the plainest form,
    /// giving a temperature efficiency of about 84 % at 1 m/s falling to 65 % at 4.5 m/s and a
    /// pressure drop rising with the face velocity. Price tables step every 100 mm of diameter
    /// from 400 to 2500 mm.
    /// </summary>
    internal static class RotorDB
    {
        public static readonly double density_standart = 1.2;

        public static readonly List<RotorModel> RotorModels = new List<RotorModel>
        {
            Model(FoilType.Regenerative, WaveType.W15, 1.5, 3.5, new double[] { 0, 0, 2.0, 0, 0 }, new double[] { 3, 40, 0 }, 0),
            Model(FoilType.Regenerative, WaveType.W19, 1.9, 4.6, new double[] { 0, 0, 2.0, 0, 0 }, new double[] { 2, 30, 0 }, -2),
            Model(FoilType.Hygroscopic, WaveType.W15, 1.5, 3.5, new double[] { 0, -0.05, 1.0, 50, 0 }, new double[] { 3, 40, 0 }, 0),
        };

        /// <summary>
        /// Drives by the diameters they serve; the first range holding the diameter is taken.
        /// </summary>
        public static readonly DriveInfo[] ST =
        {
            new DriveInfo { DriveType = DriveType.ST, MinDiameter = 300, MaxDiameter = 1200, Power = 40, Mass = 4 },
            new DriveInfo { DriveType = DriveType.ST, MinDiameter = 1200, MaxDiameter = 2500, Power = 90, Mass = 7 }
        };
        public static readonly DriveInfo[] VM =
        {
            new DriveInfo { DriveType = DriveType.VM, MinDiameter = 300, MaxDiameter = 1200, Power = 60, Mass = 5 },
            new DriveInfo { DriveType = DriveType.VM, MinDiameter = 1200, MaxDiameter = 2500, Power = 120, Mass = 8 }
        };
        public static readonly DriveInfo MM = new DriveInfo { DriveType = DriveType.MM, MinDiameter = 300, MaxDiameter = 1500, Power = 50, Mass = 5 };
        public static readonly DriveInfo SZ = new DriveInfo { DriveType = DriveType.SZ, MinDiameter = 300, MaxDiameter = 2500, Power = 150, Mass = 9 };
        public static readonly DriveInfo[] SP =
        {
            new DriveInfo { DriveType = DriveType.SP, MinDiameter = 300, MaxDiameter = 1200, Power = 45, Mass = 4.5 },
            new DriveInfo { DriveType = DriveType.SP, MinDiameter = 1200, MaxDiameter = 2500, Power = 100, Mass = 7.5 }
        };
        public static readonly DriveInfo[] SPT =
        {
            new DriveInfo { DriveType = DriveType.SPT, MinDiameter = 300, MaxDiameter = 1200, Power = 55, Mass = 5 },
            new DriveInfo { DriveType = DriveType.SPT, MinDiameter = 1200, MaxDiameter = 2500, Power = 110, Mass = 8 }
        };

        /// <summary>
        /// Casing mass in kg, quadratic in the casing plate area (m²), below and from 3.32 m²;
        /// fixed elements in kg, quadratic in the diameter (mm).
        /// </summary>
        public static readonly double[] korpusoMazoSvoris = { 0, 12, 5 };
        public static readonly double[] korpusoDidelioSvoris = { 0, 13.5, 1.6 };
        public static readonly double[] elementuSvoris = { 0, 0.004, 2 };

        public static readonly double[] Dirzas_price = Steps(15, 2);
        /// <summary>
        /// Cubic in the casing face area in mm².
        /// </summary>
        public static readonly double[] Casing_price = { 0, 0, 0.0001, 50 };
        public static readonly double[] ST_price = Steps(180, 10);
        public static readonly double[] VM_price = Steps(260, 12);
        public static readonly double[] MM_price = Steps(220, 10);
        public static readonly double[] SZ_price = Steps(320, 15);
        public static readonly double[] SP_price = Steps(200, 10);
        public static readonly double[] SPT_price = Steps(240, 12);
        public static readonly double[] Purge_price = Steps(40, 4);

        private static RotorModel Model(FoilType foil, WaveType wave, double waveHeight, double waveLength, double[] humidityEfficiency, double[] pressureDrop, double efficiencyOffset)
        {
            return new RotorModel
            {
                RotorWheel = new WaveFoil { FoilType = foil, WaveType = wave, WheelDepth = WheelDepth.Wheel200 },
                TEMP_EFF = new double[] { 0, 0, 0.2, -6.5, 90, efficiencyOffset },
                TEMP_EFF_SUMMER = new double[] { 0, 0, 0.2, -6.5, 89, efficiencyOffset },
                TEMP_EFF_CORRECTION1 = new double[] { 0, -10, 10 },
                TEMP_EFF_CORRECTION2 = new double[] { 0, 10, -10 },
                HUM_EFF = humidityEfficiency,
                HUM_EFF_CORRECTION_SPEED = new double[] { 0, -3, 6 },
                PD = pressureDrop,
                OACF = new double[] { 0, 0.0002, 1 },
                EATR_PURGE = new double[] { 0, 0, 0.002, 0.2 },
                EATR_NOPURGE = new double[] { 0, 0, 0.01, 1 },
                RotatingSpeed = 12,
                WaveHeight = waveHeight,
                WaveLength = waveLength,
                Thickness = 0.07,
                FoilAreaDensity = 20,
                BasicMaterial = "Aluminium",
                WheelPrice = Steps(300, 45),
                FactoringStatus = FactoringStatus.Normal
            };
        }

        /// <summary>
        /// A price table of 22 steps, 400 to 2500 mm.
        /// </summary>
        private static double[] Steps(double first, double step)
        {
            double[] table = new double[22];
            for (int i = 0; i < table.Length; i++)
                table[i] = first + i * step;
            return table;
        }
    }
}
