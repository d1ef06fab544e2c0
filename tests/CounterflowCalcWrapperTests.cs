using System.Globalization;
using CounterflowCalcWrapper;
using Xunit;

namespace Tests
{
    public class CounterflowCalcWrapperTests
    {
        private static double Slot(string[] slots, int index) => double.Parse(slots[index], CultureInfo.CurrentCulture);

        [Fact]
        public void WinterSizingSplitsTheWidthAndHeatsTheSupply()
        {
            // Type index 2 is VUE 30, at most 700 mm a block, so 1000 mm makes two blocks of 500.
            string[] slots = new CounterflowCalcWrapperClass().IvedimoDuomenys(1000, -10, 90, 1000, 22, 40, 1000, 0, false, 2);

            Assert.Equal(49, slots.Length);
            Assert.Equal("2", slots[2]);
            Assert.Equal("500", slots[48]);
            Assert.Equal("VUE 30", slots[44]);
            Assert.InRange(Slot(slots, 40), -10, 22);
            Assert.InRange(Slot(slots, 35), -10, 22);
            Assert.True(Slot(slots, 14) > 0);
            Assert.Equal(-Slot(slots, 14), Slot(slots, 6));
            Assert.Contains("PI_CCL_MESSAGE_CODE_1", slots[42]);
        }

        [Fact]
        public void SummerSizingCoolsTheSupplyAndWarmsTheExhaust()
        {
            // The same instance first runs a winter call that raises a message code.
            var wrapper = new CounterflowCalcWrapperClass();
            wrapper.IvedimoDuomenys(1000, -10, 90, 1000, 22, 40, 1000, 0, false, 2);
            string[] slots = wrapper.IvedimoDuomenys(1000, 30, 50, 1000, 24, 50, 600, 0, true, 2);

            Assert.Equal("1", slots[2]);
            Assert.Equal("SUMMER", slots[43]);
            Assert.InRange(Slot(slots, 40), 24, 30);
            Assert.InRange(Slot(slots, 35), 24, 30);
            Assert.True(Slot(slots, 14) < 0);
            Assert.True(Slot(slots, 6) > 0);
            Assert.Equal("", slots[42]);
        }
    }
}
