using System.Globalization;
using CounterflowCombiCalcWrapper;
using Xunit;

namespace Tests
{
    public class CounterflowCombiCalcWrapperTests
    {
        private static double Slot(string[] slots, int index) => double.Parse(slots[index], CultureInfo.CurrentCulture);

        [Fact]
        public void WinterSizingHeatsTheSupplyAndCoolsTheExhaust()
        {
            string[] slots = new CounterflowCombiCalcWrapperClass().IvedimoDuomenys(1000, -10, 90, 1000, 22, 40, 1000, false, 30);

            Assert.Equal(49, slots.Length);
            Assert.Equal("WINTER", slots[43]);
            Assert.Equal("1", slots[2]);
            Assert.InRange(Slot(slots, 40), -10, 22);
            Assert.InRange(Slot(slots, 35), -10, 22);
            Assert.True(Slot(slots, 14) > 0);
            Assert.Equal("0", slots[45]);
        }

        [Fact]
        public void SummerSizingSplitsIntoBlocksAndCoolsTheSupply()
        {
            string[] slots = new CounterflowCombiCalcWrapperClass().IvedimoDuomenys(1500, 30, 40, 1500, 24, 50, 1600, true, 45);

            Assert.Equal("SUMMER", slots[43]);
            Assert.Equal("2", slots[2]);
            Assert.Equal("800", slots[48]);
            Assert.InRange(Slot(slots, 40), 24, 30);
            Assert.InRange(Slot(slots, 35), 24, 30);
            Assert.True(Slot(slots, 14) < 0);
            Assert.Equal(2 * Slot(slots, 47), Slot(slots, 46), 6);
        }
    }
}
