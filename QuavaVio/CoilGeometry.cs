namespace QuavaVio
{
    /// <summary>
    /// Ritinėlio geometrija: the finned block of the condenser and evaporator of a unit type
    /// (0 Domekt, 1 Verso) and size, sized for about 2.5 m/s at the size's largest air flow.
    /// Height and length in mm, fin spacing in mm.
    /// </summary>
    public class CoilGeometry
    {
        private static readonly int[] domektHeight = { 200, 250, 300, 350, 400 };
        private static readonly int[] domektLength = { 240, 310, 370, 410, 475 };
        private static readonly int[] versoHeight = { 500, 600, 700, 800, 1000, 1100, 1200, 1300, 1400 };
        private static readonly int[] versoLength = { 620, 740, 960, 1110, 1220, 1520, 1670, 1880, 1990 };

        public int Height;
        public int Length;
        public int Rows = 4;
        public double FinSpacing = 2.5;

        public CoilGeometry(int unitType, int ahuSize)
        {
            Height = unitType == 0 ? domektHeight[ahuSize] : versoHeight[ahuSize];
            Length = unitType == 0 ? domektLength[ahuSize] : versoLength[ahuSize];
        }
    }
}
