using System.Collections.Generic;
using CalcCoil;
using Xunit;

namespace Tests
{
    public class CalcCoilTests
    {
        [Fact]
        public void RootFindingReturnsAPointItEvaluated()
        {
            var evaluated = new List<double>();
            double inside = NumMethods.RootFinding(x => { evaluated.Add(x); return x * x - 2; }, 0, 2, 1e-6, true);
            double outside = NumMethods.RootFinding(x => { evaluated.Add(x); return x - 5; }, 0, 2, 1e-6, true);

            Assert.Equal(1.41421356, inside, 5);
            Assert.Contains(inside, evaluated);
            Assert.Equal(2, outside);
            Assert.Equal(outside, evaluated[^1]);
        }
    }
}
