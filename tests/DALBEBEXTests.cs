using System.Collections.Generic;
using System.IO;
using DALBEBEX;
using DALBEBEX.Abstracts;
using DALBEBEX.Entities;
using DALBEBEX.Enums;
using DALBEBEX.Helper.Converter;
using Xunit;

namespace Tests
{
    public class DALBEBEXTests
    {
        private static EvneTiaInputData Input(int model = 30, int supplyTemperature = -10, double width = 1000, double airflow = 1000, double exhaustHumidity = 40) => new EvneTiaInputData
        {
            S_Airflow = airflow, S_Temperature = supplyTemperature, S_RelativeHumidity = 90,
            E_Airflow = 1000, E_Temperature = 22, E_RelativeHumidity = exhaustHumidity,
            Width = width, Season = Season.WINTER, ModelNumber = model,
            BypassType = BypassType.WITHOUT, MaterialType = MaterialType.PLAIN_ALUMINIUM
        };

        private static List<EvneTiaOperationMessage> Messages(ICounterflowCombiCalculator calculator)
        {
            var messages = new List<EvneTiaOperationMessage>();
            calculator.OnMessageSent += (sender, e) => messages.Add(e.Result);
            return messages;
        }

        private static string LicenceFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Theory]
        [InlineData(44, -10, 1000, 1000, MessageCode.CCEC_ERROR_CODE_11)]
        [InlineData(30, -60, 1000, 1000, MessageCode.CCEC_ERROR_CODE_8)]
        [InlineData(30, -10, 90, 1000, MessageCode.CCEC_ERROR_CODE_6)]
        [InlineData(30, -10, 1000, 0, MessageCode.CCEC_ERROR_CODE_10)]
        public void RefusedInputGivesItsCodeAndNoResult(int model, int supplyTemperature, double width, double airflow, MessageCode code)
        {
            ICounterflowCombiCalculator calculator = new EvneTiaPlatformBuilder().Build();
            List<EvneTiaOperationMessage> messages = Messages(calculator);

            EvneTiaOperationMessage response;
            Assert.Null(calculator.Calculate(Input(model, supplyTemperature, width, airflow), out response));
            Assert.Equal(code, response.Code);
            Assert.True(response.IsError);
            Assert.Contains(messages, m => m.Code == code);
        }

        [Fact]
        public void InRangePressureIsAcceptedAndUsed()
        {
            ICounterflowCombiCalculator calculator = new EvneTiaPlatformBuilder().Build();

            Assert.True(calculator.ChangeBarometricPressure(90000));
            Assert.Equal(90000, calculator.BarometricPressure.Value);
            Assert.Equal(90000, calculator.Calculate(Input()).BarometricPressure.Value);
        }

        [Fact]
        public void OutOfRangePressureIsRefused()
        {
            ICounterflowCombiCalculator calculator = new EvneTiaPlatformBuilder().Build();
            List<EvneTiaOperationMessage> messages = Messages(calculator);

            Assert.False(calculator.ChangeBarometricPressure(20000));
            Assert.Equal(101325, calculator.BarometricPressure.Value);
            Assert.Contains(messages, m => m.Code == MessageCode.CCEC_ERROR_CODE_4);
        }

        [Fact]
        public void CondensingExhaustGivesUpTheSupplysHeatAndFreezesBelowZero()
        {
            ICounterflowCombiCalculator calculator = new EvneTiaPlatformBuilder().Build();

            EvneTiaMResultData mild = calculator.Calculate(Input(exhaustHumidity: 60));
            double gain = mild.OS_EnthalpyAfterHeatExchange.Value - mild.IS_EnthalpyBeforeHeatExchange.Value;
            double loss = mild.IE_EnthalpyBeforeHeatExchange.Value - mild.OE_EnthalpyAfterHeatExchange.Value;
            Assert.InRange(loss / gain, 0.9, 1.1);

            // Saturated below 0 °C, the exhaust keeps cooling along the ice line past its first
            // 0.05 K step.
            EvneTiaMResultData cold = calculator.Calculate(Input(supplyTemperature: -25, exhaustHumidity: 60));
            Assert.True(cold.OE_TemperatureAfterHeatExchange.Value < -0.1);
        }

        [Fact]
        public void UnitsConvertByTheirFactors()
        {
            IPhysicalQuantitiesProvider units = new EvneTiaPlatformBuilder().Build().PhysicalQuantitiesProvider;

            Assert.Equal(33.8, (double)units.Convert(units.CELSIUS, units.FAHRENHEIT, 1), 3);
            Assert.Equal(4.444, (double)units.Convert(units.FAHRENHEIT, units.CELSIUS, 40), 3);
            Assert.Equal(277.594, (double)units.Convert(units.FAHRENHEIT, units.KELVIN, 40), 3);
            Assert.Equal(2.326, (double)units.Convert(units.BRITISH_THERMAL_UNIT_PER_POUND, units.KILOJOULES_PER_KILOGRAM, 1), 3);
        }

        [Fact]
        public void QuantitiesCompareWithNullAndFormatAsTheirText()
        {
            PhysicalQuantity none = null;
            PhysicalQuantity pressure = new EvneTiaPlatformBuilder().Build().BarometricPressure;

            Assert.True(none == null);
            Assert.True(none != pressure);
            Assert.Equal(pressure.ToString(), string.Format("{0}", pressure));
        }

        [Fact]
        public void MessagesReadTheirTextAsItIs()
        {
            var failure = new EvneTiaOperationMessage(new System.Exception("width {0} refused"));

            Assert.Null(new EvneTiaOperationMessage().Message);
            Assert.Equal("width {0} refused", failure.Message);
            Assert.Equal("width {0} refused", failure.Message);
        }

        [Theory]
        [InlineData("<XmlCustomerData><License>ABC</License></XmlCustomerData>")]
        [InlineData("<XmlCustomerData><License>ABC</License><BeginDate>2000-01-01</BeginDate><EndDate>2001-01-01</EndDate><ModelsPrice /></XmlCustomerData>")]
        public void MalformedOrExpiredLicenceIsRefused(string text)
        {
            string path = LicenceFile(text);
            ICounterflowCombiCalculator calculator = new EvneTiaPlatformBuilder().Build();

            EvneTiaOperationMessage message;
            Assert.Null(calculator.LicenseProvider.Load(path, out message));
            Assert.True(message.IsError);
            Assert.False(calculator.LicenseProvider.IsLoaded);
            Assert.Null(calculator.LicenseProvider.Get(out message));
            Assert.False(message.IsError);
            File.Delete(path);
        }

        [Fact]
        public void WithoutLicenceTheResultHasNoPriceAndNoLicence()
        {
            ICounterflowCombiCalculator calculator = new EvneTiaPlatformBuilder().Build();
            List<EvneTiaOperationMessage> messages = Messages(calculator);

            EvneTiaMResultData result = calculator.Calculate(Input());

            Assert.Equal(0, result.TotalPrice);
            Assert.Null(result.License);
            Assert.Contains(messages, m => m.Code == MessageCode.CCEC_MESSAGE_CODE_4 && !m.IsError);
        }
    }
}
