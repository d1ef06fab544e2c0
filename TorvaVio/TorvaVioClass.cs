/*
 * Both COM methods work the same way. Each splits the input on ';', parses fixed positions into
 * doubles in a 1-based array and hands that array to a new H2.Class1. It then appends every slot
 * of the result array to the ref string, each followed by ';'. Any exception replaces the output
 * with "9999".
 */
using System;
using System.Runtime.InteropServices;

namespace TorvaVio
{
    /// <summary>
    /// ClassInterface None exposes only ITorvaVioClass to COM, and the Guid identifies the class to
    /// registered clients, so it must stay fixed.
    /// </summary>
    [ComVisible(true)]
    [Guid("9F47B8AF-608E-4F77-ABAF-74E793497C0C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TorvaVioClass: ITorvaVioClass
    {
        #region ITorvaVioClass Members

        [ComVisible(true)]
        public void Skaiciavimas(string IvedimoDuomenys, ref string GavimoDuomenys)
        {
            try
            {
                // Only slots 1 to 14 of netti come from input, and slot 0 and slots 15 to 20 stay
                // 0.
                double[] netti = new double[21];
                double[] Rezultatai = new double[51];
                string[] skyles;
                // Fields 0 and 1 become a1 and a2, and fields 2 to 15 fill netti[1] to netti[14].
                // At least 16 fields are needed: fewer throw and yield "9999", and extra fields
                // are ignored.
                skyles = IvedimoDuomenys.Split(';');
                double a1 = Convert.ToDouble(skyles[0]);
                double a2 = Convert.ToDouble(skyles[1]);

                netti[1] = Convert.ToDouble(skyles[2]);
                netti[2] = Convert.ToDouble(skyles[3]);
                netti[3] = Convert.ToDouble(skyles[4]);
                netti[4] = Convert.ToDouble(skyles[5]);
                netti[5] = Convert.ToDouble(skyles[6]);
                netti[6] = Convert.ToDouble(skyles[7]);
                netti[7] = Convert.ToDouble(skyles[8]);
                netti[8] = Convert.ToDouble(skyles[9]);
                netti[9] = Convert.ToDouble(skyles[10]);
                netti[10] = Convert.ToDouble(skyles[11]);
                netti[11] = Convert.ToDouble(skyles[12]);
                netti[12] = Convert.ToDouble(skyles[13]);
                netti[13] = Convert.ToDouble(skyles[14]);
                netti[14] = Convert.ToDouble(skyles[15]);

                H2.Class1 Cl = new H2.Class1();
                Cl.CrossH2(ref netti, a1, a2, ref Rezultatai);

                int i;
                // GavimoDuomenys is appended to, not reset, so text the caller passed in stays in
                // front. The 51 values give 51 separators, including a trailing ';'.
                for (i = 0; i < 51; i++)
                    GavimoDuomenys = GavimoDuomenys + Rezultatai[i].ToString() + ';';
            }
            catch
            {
                GavimoDuomenys = "9999";
            }
        }

        [ComVisible(true)]
        public void Kaina(string IvedimoDuomenys, ref string GavimoDuomenys)
        {
            try
            {
                string[] skyles;
                skyles = IvedimoDuomenys.Split(';');

                double[] netti = new double[15];
                double[] Results = new double[30];

                // Field 0 is passed on as text, and fields 1 to 14 map one-to-one onto netti[1] to
                // netti[14], so 15 fields are needed.
                string struktura = skyles[0];
                netti[1] = Convert.ToDouble(skyles[1]);
                netti[2] = Convert.ToDouble(skyles[2]);
                netti[3] = Convert.ToDouble(skyles[3]);
                netti[4] = Convert.ToDouble(skyles[4]);
                netti[5] = Convert.ToDouble(skyles[5]);
                netti[6] = Convert.ToDouble(skyles[6]);
                netti[7] = Convert.ToDouble(skyles[7]);
                netti[8] = Convert.ToDouble(skyles[8]);
                netti[9] = Convert.ToDouble(skyles[9]);
                netti[10] = Convert.ToDouble(skyles[10]);
                netti[11] = Convert.ToDouble(skyles[11]);
                netti[12] = Convert.ToDouble(skyles[12]);
                netti[13] = Convert.ToDouble(skyles[13]);
                netti[14] = Convert.ToDouble(skyles[14]);

                H2.Class1 Cl = new H2.Class1();
                Cl.Get_Price(ref netti, ref Results, struktura);   

                int i;
                // All 30 Results slots are written, including any that Get_Price leaves at 0.
                for (i = 0; i < 30; i++)
                    GavimoDuomenys = GavimoDuomenys + Results[i].ToString() + ';';
            }
            catch
            {
                GavimoDuomenys = "9999";
            }
        }

        #endregion
    }
}
