using System;

namespace Sage.CRE300.AccountingCore
{
    /// <summary>
    /// Money arithmetic on doubles: values closer than a small tolerance are equal, and rounding
    /// goes half away from zero.
    /// </summary>
    public static class AcctgMath
    {
        /// <summary>
        /// Differences smaller than this are taken as representation error.
        /// </summary>
        private const double Tolerance = 0.0000001;

        public static bool IsZero(double value)
        {
            return Math.Abs(value) < Tolerance;
        }

        public static bool IsNotEqual(double left, double right)
        {
            return !IsZero(left - right);
        }

        public static bool IsGreaterThan(double left, double right)
        {
            return left - right >= Tolerance;
        }

        /// <summary>
        /// Rounds half away from zero; the tolerance keeps 1.005, held as 1.00499999..., rounding
        /// up to 1.01.
        /// </summary>
        public static double Round(double value, int decimals)
        {
            return Math.Round(value + (Math.Sign(value) * Tolerance), decimals, MidpointRounding.AwayFromZero);
        }
    }
}
