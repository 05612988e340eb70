/*
 * Floating-point helpers for tolerant equality, closeness to an integer, cancellation-aware
 * addition and powers. AlmostEqual and SumWithCancellation inspect IEEE 754 bit patterns: equal
 * signs, exponents at most one apart and mantissas that differ only in their lowest bits are the
 * cases they treat specially. AlmostEqual leaves the final verdict in those cases to
 * NumberFormatter.aped. IsNearInteger scales its tolerance with the number of digits in the
 * integer. The two Power overloads divide the work by exponent: negative exponents use a
 * reciprocal, fractional ones use Math.Pow and whole ones use repeated squaring.
 */
using System;
using System.Linq;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
    /// <summary>
    /// Provides helpers for comparing and combining double values.
    /// </summary>
    internal abstract class DoubleMath
    {
        /// <summary>
        /// Makes the constructor unusable.
        /// </summary>
        protected DoubleMath()
        {
        }

        /// <summary>
        /// Compares two doubles, allowing tiny differences in the last mantissa bits; non-zero
        /// values of opposite sign never match.
        /// </summary>
        internal static bool AlmostEqual(double d1, double d2)
        {
            // If it's exactly the same
            if (d1 == d2)
            {
                return true;
            }
            else
            {

                // Handle near 0 corner cases
                if (d1 < double.Epsilon && d1 > -double.Epsilon)
                {
                    // double.Epsilon is the smallest positive subnormal, so this range holds only
                    // plus and minus zero; a zero matches only another zero.
                    return d2 < double.Epsilon && d2 > -double.Epsilon;
                }
                else if (d2 < double.Epsilon && d2 > -double.Epsilon)
                {
                    return false;
                }

                // Handle far away from 0 corner cases
                if (Math.Abs(d1 - d2) < double.Epsilon)
                {
                    return true;
                }

                long l1 = BitConverter.DoubleToInt64Bits(d1);
                long l2 = BitConverter.DoubleToInt64Bits(d2);
                // XOR of the raw bits: a non-negative result means the sign bits agree, and with
                // bits 52 and up clear the exponents agree too, leaving only mantissa differences.
                long num = l1 ^ l2;
                if (num >= 0L)
                {
                    if ((num >> 52) == 0L)
                    {
                        // Differences confined to the lowest two mantissa bits count as equal
                        // outright.
                        if (num < 4L)
                        {
                            return true;
                        }
                        else if (num > 15L)
                        {
                            // Drops the lowest four mantissa bits and keeps the 48 bits above
                            // them; if those differ by more than 2 the values are too far apart,
                            // otherwise NumberFormatter.aped decides, as it also does for XOR
                            // results from 4 to 15.
                            l1 >>= 4;
                            l2 >>= 4;
                            l1 &= 281474976710655L;
                            l2 &= 281474976710655L;
                            if (l1 < l2)
                            {
                                if (l1 + 2L < l2)
                                {
                                    return false;
                                }
                            }
                            else if (l2 + 2L < l1)
                            {
                                return false;
                            }
                            return NumberFormatter.aped(d1, d2);
                        }
                        return NumberFormatter.aped(d1, d2);
                    }
                    else
                    {
                        // With different exponents, a match is possible only when they are
                        // adjacent and the values straddle a power of two: the smaller value needs
                        // a mantissa near the top of its range and the larger one a mantissa of at
                        // most 15.
                        int e1 = ((int)(l1 >> 52)) & 0x7FF;
                        int e2 = ((int)(l2 >> 52)) & 0x7FF;
                        if (e1 > e2)
                        {
                            if (e1 - e2 > 1 || (l2 & 0xFFFFFFFFFFFFFL) < 4503599627370488L || (l1 & 0xFFFFFFFFFFFFFL) > 15L)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (e2 - e1 > 1 || (l1 & 0xFFFFFFFFFFFFFL) < 4503599627370488L || (l2 & 0xFFFFFFFFFFFFFL) > 15L)
                            {
                                return false;
                            }
                        }
                        return NumberFormatter.aped(d1, d2);
                    }
                }
                // Reached only when the sign bits differ.
                return false;
            }
        }

        /// <summary>
        /// Returns true if <code>d</code> is close enough to the given integer.
        /// </summary>
        /// <param name="d">The value to check.</param>
        /// <param name="integer">The integer to compare with.</param>
        /// <returns>True if the value is near the integer, otherwise false.</returns>
        internal static bool IsNearInteger(double d, int integer)
        {
            if (integer == 0)
            {
                // A zero target is decided entirely by DoubleFormatter.stu.
                return DoubleFormatter.stu(d);
            }
            if (!DoubleFormatter.stv(d))
            {
                return false;
            }
            // For a negative target, d must lie below about -1; both are then negated so the
            // tolerance check below works on positive values only.
            if (integer < 0)
            {
                if (d >= -0.9999999999999994)
                {
                    return false;
                }
                integer = -integer;
                d = -d;
            }
            else
            {
                if (d <= 0.9999999999999994)
                {
                    return false;
                }
            }
            double num = Math.Abs((double)(d - integer));
            // A difference of 5E-06 or more never counts as near.
            if (num >= 0.000005)
            {
                return false;
            }
            // The allowed difference shrinks by a factor of ten for each digit fewer in the
            // integer: above 999999999 anything under 5E-06 passes, while a single digit needs
            // under 5E-15. For example, integer 12345 with d = 12345.00000000002 differs by about
            // 2E-11, under the 5E-11 limit for five digits, so the result is true.
            if (integer > 999999999)
            {
                return true;
            }
            if (integer > 99999999)
            {
                return num < 5E-07;
            }
            if (integer > 9999999)
            {
                return num < 5E-08;
            }
            if (integer > 999999)
            {
                return num < 5E-09;
            }
            if (integer > 99999)
            {
                return num < 5E-10;
            }
            if (integer > 9999)
            {
                return num < 5E-11;
            }
            if (integer > 999)
            {
                return num < 5E-12;
            }
            if (integer > 99)
            {
                return num < 5E-13;
            }
            if (integer > 9)
            {
                return num < 5E-14;
            }
            return num < 5E-15;
        }

        /// <summary>
        /// Adds two doubles; when the operands have opposite signs and RoundingCorrection is set,
        /// returns zero if the sum is tiny compared with them. Magnitudes below
        /// 2.2250738585072014E-308 are treated as zero throughout.
        /// </summary>
        internal static double SumWithCancellation(double num1, double num2, bool RoundingCorrection)
        {
            double temp;
            // Same-sign pairs and pairs with a zero-like operand return early; only opposite signs
            // reach the correction, with both operands turned into positive magnitudes.
            if (num1 >= 2.2250738585072014E-308)
            {
                if (num2 >= 2.2250738585072014E-308)
                {
                    return num1 + num2;
                }
                if (num2 > -2.2250738585072014E-308)
                {
                    return num1;
                }
                temp = num1 + num2;
                num2 = -num2;
            }
            else if (num1 > -2.2250738585072014E-308)
            {
                if (num2 < 2.2250738585072014E-308 && num2 > -2.2250738585072014E-308)
                {
                    return 0d;
                }
                else
                {
                    return num2;
                }
            }
            else if (num2 >= 2.2250738585072014E-308)
            {
                temp = num1 + num2;
                num1 = -num1;
            }
            else if (num2 > -2.2250738585072014E-308)
            {
                return num1;
            }
            else
            {
                return num1 + num2;
            }

            if (!RoundingCorrection)
            {
                return temp;
            }

            // Both operands are positive here, so shifting right by 52 yields the biased exponent
            // with no sign bit.
            long l1 = BitConverter.DoubleToInt64Bits(num1);
            long l2 = BitConverter.DoubleToInt64Bits(num2);
            int e1 = (int)(l1 >> 52);
            int e2 = (int)(l2 >> 52);
            // The correction applies only when the magnitudes have equal exponents or straddle a
            // power of two, with the same mantissa limits as AlmostEqual; afterwards e1 and l1
            // describe the larger operand.
            if (e1 > e2)
            {
                if (e1 - e2 > 1 || (l2 & 0xFFFFFFFFFFFFFL) < 4503599627370488L || (l1 & 0xFFFFFFFFFFFFFL) > 15L)
                {
                    return temp;
                }
            }
            else if (e1 < e2)
            {
                if (e2 - e1 > 1 || (l1 & 0xFFFFFFFFFFFFFL) < 4503599627370488L || (l2 & 0xFFFFFFFFFFFFFL) > 15L)
                {
                    return temp;
                }
                // Here e2 is exactly e1 + 1, so this makes e1 the larger exponent.
                e1++;
                l1 = l2;
            }
            long sumBits = BitConverter.DoubleToInt64Bits(temp);
            int diff = e1 - (((int)(sumBits >> 52)) & 0x7FF);
            // Returns zero when the sum's exponent is more than 49 below the operands', or exactly
            // 49 below with a small mantissa. Example: 1.0 plus -0.9999999999999999 has exponents
            // 1023 and 1022 and mantissas 0 and all ones; the sum is 2^-53 with exponent 970, so
            // diff is 53 and the result is 0.
            if (diff > 49 || (diff == 49 && (l1 & 0xFFFFFFFFFFFFFL) < 3096224743817215L))
            {
                return 0d;
            }
            return temp;
        }

        /// <summary>
        /// Negative exponents take the reciprocal of the positive power, fractional ones go to
        /// Math.Pow, and whole-number ones go to the integer overload.
        /// </summary>
        internal static double Power(double baseValue, double power)

        {
            if (power < 0)
            {
                return 1.0f / Power(baseValue, -power);

            }
            int temp = (int)power;
            if (power != temp)

            {
                return (double)System.Math.Pow(baseValue, power);
            }


            return DoubleMath.Power(baseValue, temp);

        }

        /// <summary>
        /// A zero base returns 0 before the exponent is checked, so Power(0, 0) is 0 rather than 1.
        /// </summary>
        internal static double Power(double baseValue, int power)
        {
            if (baseValue == 0)
            {
                return 0;
            }

            if (power == 0)
            {
                return 1;
            }

            double ret = 1;
            int i;

            // Square-and-multiply over the bits of power: for base 3 and power 5, ret becomes 3
            // and the base becomes 9 then 81; at power 1, ret becomes 3 * 81 = 243.
            while (power != 0)
            {
                if (power % 2 != 0)
                {
                    ret *= baseValue;
                }
                i = power / 2;
                power = i;
                baseValue *= baseValue;
            }

            return ret;
        }

        /// <summary>
        /// Strict comparison: a difference equal to d3, or any NaN, gives false.
        /// </summary>
        internal static bool WithinTolerance(double d1, double d2, double d3)
        {
            return Math.Abs(d1 - d2) < d3;
        }
    }
}
