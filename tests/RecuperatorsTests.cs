using System.IO;
using Zenterel.Recuperators;
using Zenterel.Recuperators.Context;
using Zenterel.Recuperators.Context.Result;
using Zenterel.Recuperators.Input;
using Zenterel.Recuperators.Models;
using Xunit;

namespace Tests
{
    public class RecuperatorsTests
    {
        private static RecuperatorContext Context(int troom, int tout, double rhRoom, double rhOut, int flow = 200) =>
            new RecuperatorContext(new InputParameters { Troom = troom, Tout = tout, RHroom = rhRoom, RhOut = rhOut, Height = 0.4, Flow = flow });

        [Theory]
        [InlineData("Rc160")]
        [InlineData("Ru160")]
        public void ModelKeepsEachStreamsMoisture(string model)
        {
            RecuperatorContext context = Context(21, 19, 0.1, 0.1);
            ICalculationResult result = model == "Rc160" ? new Rc160(context).Calculate() : new Ru160(context).Calculate();

            Assert.InRange(result.Effectiveness.SensibleFreshAir, 60, 100);
            Assert.InRange(result.Effectiveness.LatentFreshAir, -1, 1);
            Assert.InRange(result.Fresh.Temperature, 19, 21);
            Assert.InRange(result.Waste.Temperature, 19, 21);
            Assert.Equal(result.Indoor.MassflowMoisture, result.Waste.MassflowMoisture, 9);
        }

        [Theory]
        [InlineData(typeof(Rc160))]
        [InlineData(typeof(Zenterel.Recuperators.Models.Rs160))]
        [InlineData(typeof(Zenterel.Recuperators.Models.Rs220))]
        [InlineData(typeof(Zenterel.Recuperators.Models.Rs300))]
        [InlineData(typeof(Ru160))]
        [InlineData(typeof(Zenterel.Recuperators.Rs160))]
        [InlineData(typeof(Zenterel.Recuperators.Rs220))]
        [InlineData(typeof(Zenterel.Recuperators.Rs300))]
        [InlineData(typeof(Re160))]
        public void EachStreamsEnthalpyIsPerKilogramOfItsOwnAir(System.Type model)
        {
            // Humid outdoor air against dry room air; the dry-air flow reads rounded to 4 places.
            var recuperator = (IRecuperator)System.Activator.CreateInstance(model, Context(20, 30, 0.3, 0.7));
            ICalculationResult result = recuperator.Calculate();

            foreach (OverviewPosition stream in new OverviewPosition[] { result.Fresh, result.Outside, result.Waste })
            {
                double expected = stream.EnthalphyFlow / (stream.MassflowMoisture + stream.MassFlowDryAir) / 1000;
                Assert.InRange(stream.Enthalphy, expected * 0.998, expected * 1.002);
            }
        }

        [Fact]
        public void EqualMoistureGivesNoLatentEffectiveness()
        {
            Effectiveness effectiveness = new Rc160(Context(20, 20, 0.5, 0.5)).Calculate().Effectiveness;

            Assert.Equal(0, effectiveness.LatentFreshAir);
            Assert.Equal(0, effectiveness.LatentWasteAir);
        }

        [Fact]
        public void OlderModelWithWarmOutdoorAirGivesTheWasteHumidity()
        {
            ICalculationResult result = new Re160(Context(22, 32, 0.5, 0.6, 150)).Calculate();

            Assert.InRange(result.Fresh.Temperature, 22, 32);
            Assert.InRange(result.Waste.Temperature, 22, 32);
            Assert.InRange(result.Waste.RelativeHumidity, 0.1, 1);
            Assert.True(result.Waste.MassflowMoisture > 0);
        }

        [Fact]
        public void OutOfRangeInputIsRefused()
        {
            Assert.Throws<InvalidDataException>(() => new InputParameters { RhOut = 1.5 });
            Assert.Throws<InvalidDataException>(() => new InputParameters { Troom = 60 });
            Assert.Throws<InvalidDataException>(() => new Rc160(Context(21, 19, 0.1, 0.1, 1500)));
        }
    }
}
