/*
 * Performs the four operations on doubles, but when both operands and the result fit decimal's
 * range it repeats the operation in decimal and converts the result back. This lets decimal
 * fractions avoid binary rounding noise: 0.1 + 0.2 in double gives 0.30000000000000004, while the
 * decimal path gives 0.3. Operands outside the range, magnitudes at or below 1E-28 (including
 * zero), and results that leave the range stay on plain double arithmetic.
 */
namespace Aspose.Cells.FormulaModel
{
    class MathCalculatorDecimal : IMathCalculator
    {
        /// <summary>
        /// Bounds of decimal's range: about 7.92E+28 in magnitude at the large end, and 1E-28,
        /// decimal's smallest nonzero magnitude, at the small end.
        /// </summary>
        private const double NEGATIVE_MIN = -7.9228162514264337593543950335E+28;
        private const double NEGATIVE_MAX = -1E-28;
        private const double POSITIVE_MIN = 1E-28;
        private const double POSITIVE_MAX = 7.9228162514264337593543950335E+28;

        public double Add(double v1, double v2)
        {
            if (v1 > POSITIVE_MIN)
            {
                if (v1 < POSITIVE_MAX)
                {
                    // With opposite signs the sum cannot grow in magnitude, so it goes straight to
                    // decimal without a range check.
                    if (v2 < NEGATIVE_MAX)
                    {
                        if (v2 > NEGATIVE_MIN)
                        {
                            return (double)((decimal)v1 + (decimal)v2);
                        }
                        return v1 + v2;
                    }
                    else if (v2 > POSITIVE_MIN && v2 < POSITIVE_MAX)
                    {
                        // Two positive operands can sum past decimal's maximum, so the double sum
                        // is checked first and the decimal path is used only below POSITIVE_MAX.
                        double v = v1 + v2;
                        if (v < POSITIVE_MAX && v > NEGATIVE_MIN)
                        {
                            return (double)((decimal)v1 + (decimal)v2);
                        }
                        return v;
                    }
                }
                // Reached when v2 is zero, within 1E-28 of zero, or beyond decimal's range.
                return v1 + v2;
            }
            else if (v1 < NEGATIVE_MAX && v1 > NEGATIVE_MIN)
            {
                if (v2 < NEGATIVE_MAX)
                {
                    if (v2 > NEGATIVE_MIN)
                    {
                        // Two negative operands get the same overflow check on the double sum,
                        // this time against NEGATIVE_MIN.
                        double v = v1 + v2;
                        if (v < POSITIVE_MAX && v > NEGATIVE_MIN)
                        {
                            return (double)((decimal)v1 + (decimal)v2);
                        }
                        return v;
                    }
                }
                else if (v2 > POSITIVE_MIN && v2 < POSITIVE_MAX)
                {
                    return (double)((decimal)v1 + (decimal)v2);
                }
            }
            return v1 + v2;
        }

        public double Subtract(double v1, double v2)
        {
            if (v1 > POSITIVE_MIN)
            {
                if (v1 < POSITIVE_MAX)
                {
                    if (v2 < NEGATIVE_MAX)
                    {
                        if (v2 > NEGATIVE_MIN)
                        {
                            // Subtracting a negative from a positive grows the magnitude, so the
                            // double result is range-checked before taking the decimal path.
                            // Same-sign operands cannot grow and go to decimal directly.
                            double v = v1 - v2;
                            if (v < POSITIVE_MAX && v > NEGATIVE_MIN)
                            {
                                return (double)((decimal)v1 - (decimal)v2);
                            }
                            return v;
                        }
                    }
                    else if (v2 > POSITIVE_MIN && v2 < POSITIVE_MAX)
                    {
                        return (double)((decimal)v1 - (decimal)v2);
                    }
                }
                return v1 - v2;
            }
            else if (v1 < NEGATIVE_MAX && v1 > NEGATIVE_MIN)
            {
                if (v2 < NEGATIVE_MAX)
                {
                    if (v2 > NEGATIVE_MIN)
                    {
                        return (double)((decimal)v1 - (decimal)v2);
                    }
                }
                else if (v2 > POSITIVE_MIN && v2 < POSITIVE_MAX)
                {
                    // Subtracting a positive from a negative also grows the magnitude, so the same
                    // check applies.
                    double v = v1 - v2;
                    if (v < POSITIVE_MAX && v > NEGATIVE_MIN)
                    {
                        return (double)((decimal)v1 - (decimal)v2);
                    }
                    return v;
                }
            }
            return v1 - v2;
        }

        public double Multiply(double v1, double v2)
        {
            // Only strictly positive operands inside the range take the decimal path; negatives
            // and zero use double.
            if (v1 > POSITIVE_MIN && v1 < POSITIVE_MAX && v2 > POSITIVE_MIN && v2 < POSITIVE_MAX)
            {
                double v = v1 * v2;
                // The product must lie strictly between 1E-28 and POSITIVE_MAX, so decimal neither
                // exceeds its range nor rounds the result to zero.
                if (v < POSITIVE_MAX && v > POSITIVE_MIN)
                {
                    return (double)((decimal)v1 * (decimal)v2);
                }
                return v;
            }
            return v1 * v2;
        }

        public double Divide(double v1, double v2)
        {
            // v2 is above 1E-28 on this path, so the decimal division never divides by zero. A
            // zero divisor takes the double path and yields an infinity or NaN.
            if (v1 > POSITIVE_MIN && v1 < POSITIVE_MAX && v2 > POSITIVE_MIN && v2 < POSITIVE_MAX)
            {
                double v = v1 / v2;
                if (v < POSITIVE_MAX && v > POSITIVE_MIN)
                {
                    return (double)((decimal)v1 / (decimal)v2);
                }
                return v;
            }
            return v1 / v2;
        }

        /// <summary>
        /// The class holds no state, so one shared instance serves all callers.
        /// </summary>
        internal static readonly MathCalculatorDecimal Instance = new MathCalculatorDecimal();
    }

}
