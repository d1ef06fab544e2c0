using System.Collections.Generic;
using System.IO;
using DALBEBEX;
using DALBEBEX.Abstracts;
using DALBEBEX.Entities;
using DALBEBEX.Enums;
using Xunit;

namespace Tests
{
    public class DALBEBEXTests
    {
        private static EvneTiaInputData Input(int model = 30, int supplyTemperature = -10, double width = 1000, double airflow = 1000) => new EvneTiaInputData
        {
            S_Airflow = airflow, S_Temperature = supplyTemperature, S_RelativeHumidity = 90,
            E_Airflow = 1000, E_Temperature = 22, E_RelativeHumidity = 40,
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
