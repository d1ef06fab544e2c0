using System.Globalization;
using MiviRia;
using Xunit;

namespace Tests
{
    public class MiviRiaTests
    {
        [Fact]
        public void WinterSelectionCondensesAndReportsTheWarning()
        {
            string[] slots = new MiviRiaClass().IvedimoDuomenys(1000, -10, 90, 1000, 22, 40, 600, 0.3, 6);

            Assert.Equal(49, slots.Length);
            Assert.Equal("REK+81-600-3", slots[10]);
            Assert.InRange(double.Parse(slots[40], CultureInfo.CurrentCulture), -10, 22);
            Assert.InRange(double.Parse(slots[35], CultureInfo.CurrentCulture), -10, 22);
            Assert.True(double.Parse(slots[3], CultureInfo.CurrentCulture) > 0);
            Assert.Equal("1 ", slots[42]);
        }

        [Fact]
        public void CleanResultHasNoWarnings()
        {
            string[] slots = new MiviRiaClass().IvedimoDuomenys(1000, 30, 40, 1000, 24, 50, 600, 0.3, 7);

            Assert.Equal("", slots[42]);
            Assert.InRange(double.Parse(slots[40], CultureInfo.CurrentCulture), 24, 30);
        }

        [Fact]
        public void UncalculableInputLeavesEverySlotNull()
        {
            string[] slots = new MiviRiaClass().IvedimoDuomenys(0, -10, 90, 1000, 22, 40, 600, 0.3, 6);

            Assert.All(slots, Assert.Null);
        }
    }
}
