using System.Globalization;
using Xunit;

namespace Tests
{
    public class QuavaVioTests
    {
        private static string[] Verso(string input)
        {
            QuavaVio.Calculation.ExtCalculateRHP(ref input);
            return input.Split(';');
        }

        private static string[] Domekt(string input)
        {
            QuavaVio.Calculation.ExtCalculateDomektRHP(ref input);
            return input.Split(';');
        }

        private static double Field(string[] fields, int index) => double.Parse(fields[index], CultureInfo.CurrentCulture);

        [Theory]
        [InlineData(false, "2;12;40;22;40;25;5000;5000;0;0", 3, 25, 4, 9)]
        [InlineData(false, "2;28;40;24;50;18;5000;5000;1;0", 9, 18, 2, 6)]
        [InlineData(true, "3;12;40;22;40;25;1300;1300;0;0", 3, 25, 3, 7)]
        [InlineData(true, "4;28;40;24;50;18;1700;1700;1;0", 9, 18, 2, 6)]
        public void UnitReachesTheRequestedSupplyTemperature(bool domekt, string input, int supplyField, double requested, double minCop, double maxCop)
        {
            string[] fields = domekt ? Domekt(input) : Verso(input);

            Assert.Equal(26, fields.Length);
            Assert.Equal("0", fields[0]);
            Assert.InRange(Field(fields, supplyField), requested - 0.5, requested + 0.5);
            Assert.InRange(Field(fields, 22), minCop, maxCop);
        }

        [Fact]
        public void DomektSwitchesToTheLargerCompressorWhenTheMainOneIsTooWeak()
        {
            string[] fields = Domekt("0;12;40;22;40;25;430;430;0;0");

            Assert.Equal("1", fields[0]);
            Assert.Equal("2", fields[25]);
            Assert.True(Field(fields, 2) > 0);
        }

        [Fact]
        public void AirflowOutsideEveryCompressorsRangeIsRefused()
        {
            string[] fields = Domekt("0;12;40;22;40;25;1000;1000;0;0");
            string[] verso = Verso("2;12;40;22;40;25;7000;7000;0;0");

            Assert.Equal("2", fields[0]);
            Assert.All(fields[1..^1], field => Assert.Equal("0", field));
            Assert.Equal("1", verso[0]);
            Assert.Equal(fields.Length, verso.Length);
            Assert.All(verso[1..^1], field => Assert.Equal("0", field));
        }
    }
}
