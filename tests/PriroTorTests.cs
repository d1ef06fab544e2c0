using PriroTor;
using Xunit;

namespace Tests
{
    public class PriroTorTests
    {
        private static Calculation Rotor(double diameter, WheelDepth depth, double supplyFlow = 4000)
        {
            var fresh = new AirStateData { Temperature = -10, RelHumidity = 90, AtmPressure = 101325 };
            var supply = new AirStateData { VolumeFlowrateStandard = supplyFlow, AtmPressure = 101325 };
            var extract = new AirStateData { VolumeFlowrateStandard = 4000, Temperature = 22, RelHumidity = 40, AtmPressure = 101325 };
            var wheel = new WaveFoil { WaveType = WaveType.W15, FoilType = FoilType.Hygroscopic, WheelDepth = depth };
            var housing = new HousingData { HasHousing = true, DriveType = DriveType.ST, PurgeType = PurgeType.None, HousingType = HousingType.Vertical };
            return new Calculation(fresh, supply, extract, diameter, wheel, housing, 200, new PricePassword { PriceCode = "NONE", PriceCoefficient = 1 });
        }

        [Fact]
        public void WheelWithHousingAndDriveRecoversHeat()
        {
            Calculation rotor = Rotor(1200, WheelDepth.Wheel200);

            Assert.Equal(0, rotor.RotorOutputData.ErrorCode);
            Assert.Equal(FactoringStatus.Normal, rotor.RotorOutputData.Status);
            Assert.InRange(rotor.SupplyIndoorData.Temperature, -10, 22);
            Assert.InRange(rotor.ExhaustOutdoorData.Temperature, -10, 22);
            Assert.InRange(rotor.SupplyOutputData.TemperatureEfficiency, 60, 85);
            Assert.Equal("RR-Hygroscopic-1200-W15-O-S(1300x1300x290)-PN-E1-ST", rotor.RotorOutputData.Nomenclature);
            Assert.True(rotor.RotorOutputData.Mass > rotor.DriveInfo.Mass);
            Assert.Equal(0, rotor.RotorOutputData.Price);
        }

        [Fact]
        public void SmallerStreamRecoversMoreHeatAndMoisture()
        {
            Calculation rotor = Rotor(1200, WheelDepth.Wheel200, 3000);

            Assert.True(rotor.SupplyOutputData.TemperatureEfficiency > rotor.ExhaustOutputData.TemperatureEfficiency);
            Assert.True(rotor.SupplyOutputData.HumidityEfficiency > rotor.ExhaustOutputData.HumidityEfficiency);
        }

        [Fact]
        public void WheelWithoutModelReportsNoSuchWave()
        {
            Calculation rotor = Rotor(1200, WheelDepth.Wheel120);

            Assert.Equal(FactoringStatus.NoSuchWave, rotor.RotorOutputData.Status);
            Assert.Null(rotor.RotorOutputData.Nomenclature);
            Assert.Equal(0, rotor.SupplyOutputData.TemperatureEfficiency);
        }

        [Fact]
        public void DiameterNoDriveServesGivesErrorCode20()
        {
            Calculation rotor = Rotor(2600, WheelDepth.Wheel200);

            Assert.Equal(20, rotor.RotorOutputData.ErrorCode);
            Assert.Null(rotor.RotorOutputData.Nomenclature);
        }
    }
}
