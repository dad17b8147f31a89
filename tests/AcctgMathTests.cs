/*
 * Tests AcctgMath rounding and its tolerant comparisons. 2.5 to 3 shows half away from zero rather
 * than to even, and 0.1 + 0.2 against 0.3 shows that binary representation error counts as equal.
 */
using Sage.CRE300.AccountingCore;
using Xunit;

namespace Sage.CRE300.SetupInfrastructure.Tests
{
    public class AcctgMathTests
    {
        [Theory]
        [InlineData(1.005, 2, 1.01)]
        [InlineData(-1.005, 2, -1.01)]
        [InlineData(2.5, 0, 3.0)]
        [InlineData(1.234, 2, 1.23)]
        public void Round_GoesHalfAwayFromZero(double value, int decimals, double expected)
        {
            Assert.Equal(expected, AcctgMath.Round(value, decimals));
        }

        [Fact]
        public void Comparisons_TakeRepresentationErrorAsEqual()
        {
            Assert.True(AcctgMath.IsZero(0.1 + 0.2 - 0.3));
            Assert.False(AcctgMath.IsNotEqual(0.1 + 0.2, 0.3));
            Assert.False(AcctgMath.IsGreaterThan(0.1 + 0.2, 0.3));
            // This pair differs by 0.001 and must still compare as greater, so the tolerance lies
            // below that.
            Assert.True(AcctgMath.IsGreaterThan(999.991, 999.99));
        }
    }
}
