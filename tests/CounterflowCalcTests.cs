using System.Collections.Generic;
using System.IO;
using CounterflowCalc;
using CounterflowCalc.Abstracts;
using CounterflowCalc.Entities;
using CounterflowCalc.Enums;
using Xunit;

namespace Tests
{
    public class CounterflowCalcTests
    {
        private static PIInputData Input(double width = 1000, double supplyHumidity = 90) => new PIInputData
        {
            S_Airflow = 1000, S_Temperature = -10, S_RelativeHumidity = supplyHumidity,
            E_Airflow = 1000, E_Temperature = 22, E_RelativeHumidity = 40,
            Width = width, Season = Season.WINTER, SelectedDimensionNumber = 30
        };

        private static List<string> Codes(ICounterflowCanculator calculator)
        {
            var codes = new List<string>();
            calculator.OnMessageCodeListener += (sender, e) => codes.Add(e.Code);
            return codes;
        }

        [Theory]
        [InlineData(90, 90, "PI_CCL_ERROR_CODE_6")]
        [InlineData(1000, 101, "PI_CCL_ERROR_CODE_9")]
        public void RefusedInputGivesItsCodeAndNoResult(double width, double supplyHumidity, string code)
        {
            ICounterflowCanculator calculator = new PICalculationPlatformBuilder().Build();
            List<string> codes = Codes(calculator);

            Assert.Null(calculator.Calculate(Input(width, supplyHumidity)));
            Assert.Contains(code, codes);
            Assert.Contains("PI_CCL_ERROR_CODE_1", codes);
        }

        [Fact]
        public void InRangePressureIsStoredAndReportedByTheNextResult()
        {
            ICounterflowCanculator calculator = new PICalculationPlatformBuilder().Build();
            List<string> codes = Codes(calculator);

            calculator.ChangeBarometricPressure(90000);
            PIMResultData result = calculator.Calculate(Input());

            Assert.Equal(90000, result.BarometricPressure.Value);
            Assert.Contains("PI_CCL_MESSAGE_CODE_7", codes);
        }

        [Fact]
        public void OutOfRangePressureFallsBackToStandard()
        {
            ICounterflowCanculator calculator = new PICalculationPlatformBuilder().Build();
            List<string> codes = Codes(calculator);

            calculator.ChangeBarometricPressure(20000);
            PIMResultData result = calculator.Calculate(Input());

            Assert.Contains("PI_CCL_ERROR_CODE_4", codes);
            Assert.Equal(101325, result.BarometricPressure.Value);
            Assert.DoesNotContain("PI_CCL_MESSAGE_CODE_7", codes);
        }

        [Fact]
        public void PriceFileWithWrongChecksumIsRefusedAndGivesNoPrice()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<PriceFile><License><Data>customer</Data><Checksum>0000</Checksum></License></PriceFile>");
            ICounterflowCanculator calculator = new PICalculationPlatformBuilder().Build();

            OperationMessage message;
            Assert.Null(calculator.PriceManager.LoadPriceFile(path, out message));
            Assert.True(message.IsError);
            Assert.False(calculator.PriceManager.IsFileLoaded);

            PIMResultData result = calculator.Calculate(Input());
            Assert.Equal(0, result.TotalPrice);
            Assert.Null(result.License);
            File.Delete(path);
        }
    }
}
