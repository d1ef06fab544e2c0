using System.Collections.Generic;
using System.IO;
using CounterflowCalc;
using CounterflowCalc.Abstracts;
using CounterflowCalc.Entities;
using CounterflowCalc.Enums;
using CounterflowCalc.Helper;
using Xunit;

namespace Tests
{
    public class CounterflowCalcTests
    {
        private static PIInputData Input(double width = 1000, double supplyHumidity = 90, int supplyTemperature = -10, double exhaustHumidity = 40) => new PIInputData
        {
            S_Airflow = 1000, S_Temperature = supplyTemperature, S_RelativeHumidity = supplyHumidity,
            E_Airflow = 1000, E_Temperature = 22, E_RelativeHumidity = exhaustHumidity,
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
            // -10 °C at 90 % over ice: 234 Pa of vapour at 90000 Pa give 1.62 g/kg.
            Assert.InRange(result.IS_WaterContentBeforeHeatExchanger.Value, 1.60, 1.64);
            Assert.Contains("PI_CCL_MESSAGE_CODE_7", codes);
        }

        [Theory]
        [InlineData(-10)]
        [InlineData(-25)]
        public void CondensingExhaustLeavesSaturatedWithTheSupplysHeat(int supplyTemperature)
        {
            PIMResultData result = new PICalculationPlatformBuilder().Build().Calculate(Input(supplyTemperature: supplyTemperature, exhaustHumidity: 60));

            double supplyGain = result.OS_EntalphyAfterExchangers.Value - result.IS_EntalphyBeforeExchangers.Value;
            double exhaustLoss = result.IE_EntalphyBeforeExchangers.Value - result.OE_EntalphyAfterExchangers.Value;
            Assert.InRange(result.OE_RelativeHumidityAfterExchanger, 99, 101);
            Assert.InRange(exhaustLoss / supplyGain, 0.95, 1.05);
        }

        [Fact]
        public void FaceVelocityFollowsTheActualAirflow()
        {
            PIMResultData result = new PICalculationPlatformBuilder().Build().Calculate(Input());

            Assert.Equal(result.IS_ActualAirflow.Value / result.IE_ActualAirflow.Value, result.DS_VelocityFace.Value / result.DE_VelocityFace.Value, 6);
        }

        [Theory]
        [InlineData("m³/h", "l/s", 3600, 1000)]
        [InlineData("l/h", "l/s", 3600, 1)]
        [InlineData("cfm", "m³/h", 100, 169.9)]
        [InlineData("m³/h", "cfm", 169.9, 100)]
        [InlineData("l/s", "l/h", 1, 3600)]
        [InlineData("l/h", "m³/h", 1000, 1)]
        [InlineData("BTU/lb", "kJ/kg", 1, 2.326)]
        public void UnitsConvertByTheirFactors(string from, string to, double value, double expected)
        {
            Assert.Equal(expected, (double)MConvertor.Convert(from, to, value), 1);
        }

        [Theory]
        [InlineData(MeasurementSystem.SI, MeasurementSystem.IMPERIAL, MeasurementType.VOLUME, 1, 2118.9)]
        [InlineData(MeasurementSystem.IMPERIAL, MeasurementSystem.SI, MeasurementType.VOLUME, 2118.9, 1)]
        [InlineData(MeasurementSystem.IMPERIAL, MeasurementSystem.SI, MeasurementType.ENERGY, 1, 2.326)]
        [InlineData(MeasurementSystem.SI, MeasurementSystem.IMPERIAL, MeasurementType.PRESSURE, 1, 4)]
        [InlineData(MeasurementSystem.IMPERIAL, MeasurementSystem.SI, MeasurementType.PRESSURE, 4, 1)]
        public void SystemsConvertByTheLabelledUnits(MeasurementSystem from, MeasurementSystem to, MeasurementType type, double value, double expected)
        {
            Assert.Equal(expected, new MeasurementConvertor().Convert(from, to, type, value), 1);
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
