/*
 * Turns a double into decimal digits with exact big-number arithmetic, in one of three modes: the
 * shortest digits that still identify the double, a fixed number of fraction digits, or a given
 * count of significant digits. FormatDouble splits the bits and estimates the decimal power. One
 * of three initializers then sets numerator over denominator to the significand times two to the
 * exponent over ten to the estimate, building margins to the neighbouring doubles only in shortest
 * mode. FixupMultiply10 settles the power so the first division yields the leading digit, and one
 * generator writes the digits into the caller's buffer; decimalPoint places the point relative to
 * them, so 1.0 gives "1" with decimalPoint 1.
 */
using System;

internal static class DoubleFormatter2
{
    private const ulong SignificandMask = 0x000FFFFFFFFFFFFFul;
    private const ulong ExponentMask = 0x7FF0000000000000ul;
    private const ulong HiddenBit = 0x0010000000000000ul;

    public static void FormatDouble(double value, FormatMode mode, int precision, ref CharBuffer buffer, out int decimalPoint)
    {
        long bits = BitConverter.DoubleToInt64Bits(value);
        ulong significand = DoubleBoundaries.GetSignificand((ulong)bits);
        // With an even significand, values lying exactly on a margin count as inside it; the range
        // tests below use >= or <= instead of > or < in that case.
        bool isEven = (significand & 1ul) == 0ul;
        int exponent = DoubleBoundaries.GetExponent((ulong)bits);
        int estimatedPower = EstimatePower(DoubleBoundaries.NormalizeExponent(significand, exponent));
        // If the leading digit lies more than precision places past the point, no digit can show:
        // decimalPoint becomes -precision and the buffer is not written. For example, precision 2
        // and estimate -5 give 5 - 1 = 4 > 2.
        if (mode == FormatMode.Fixed && -estimatedPower - 1 > precision)
        {
            decimalPoint = -precision;
            return;
        }

        BigNumber2 numerator = new BigNumber2();
        BigNumber2 denominator = new BigNumber2();
        BigNumber2 deltaMinus = new BigNumber2();
        BigNumber2 deltaPlus = new BigNumber2();
        bool needMargins = mode == FormatMode.Shortest;
        InitializeScaledValues(value, estimatedPower, needMargins, numerator, denominator, deltaMinus, deltaPlus);
        FixupMultiply10(estimatedPower, isEven, out decimalPoint, numerator, denominator, deltaMinus, deltaPlus);

        switch (mode)
        {
            case FormatMode.Shortest:
                GenerateShortest(numerator, denominator, deltaMinus, deltaPlus, isEven, ref buffer);
                return;
            case FormatMode.Fixed:
                GenerateFixed(precision, ref decimalPoint, numerator, denominator, ref buffer);
                return;
            case FormatMode.Precision:
                GenerateCounted(precision, ref decimalPoint, numerator, denominator, ref buffer);
                return;
            default:
                ThrowHelper2.ThrowOutOfRangeDefault();
                return;
        }
    }

    private static void GenerateShortest(BigNumber2 numerator, BigNumber2 denominator, BigNumber2 deltaMinus, BigNumber2 deltaPlus, bool isEven, ref CharBuffer buffer)
    {
        // Equal margins are merged into one object so each round scales one number instead of two;
        // the ReferenceEquals check in the loop depends on this.
        if (BigNumber2.AreEqual(deltaMinus, deltaPlus))
        {
            deltaPlus = deltaMinus;
        }

        buffer.Clear();
        bool inLowRange;
        bool inHighRange;
        while (true)
        {
            // The digit is taken out of numerator, and what is left in numerator is the remainder
            // that the range tests below compare.
            uint digit = numerator.Divide(denominator);
            buffer.Append((char)(digit + '0'));

            // Stop when the remainder is below the lower margin, meaning the digits so far,
            // truncated, still lie within the margin below the value.
            if (isEven)
            {
                inLowRange = BigNumber2.IsLessOrEqual(numerator, deltaMinus);
            }
            else
            {
                inLowRange = BigNumber2.IsLess(numerator, deltaMinus);
            }

            // Or stop when the remainder plus deltaPlus reaches the denominator, meaning rounding
            // the last digit up stays within the upper margin.
            if (isEven)
            {
                inHighRange = BigNumber2.CompareSum(numerator, deltaPlus, denominator) >= 0;
            }
            else
            {
                inHighRange = BigNumber2.CompareSum(numerator, deltaPlus, denominator) > 0;
            }

            if (inLowRange || inHighRange)
            {
                break;
            }

            numerator.MultiplyByTen();
            deltaMinus.MultiplyByTen();
            if (!ReferenceEquals(deltaMinus, deltaPlus))
            {
                deltaPlus.MultiplyByTen();
            }
        }

        // Both choices are in range, so the nearer one is picked by comparing twice the remainder
        // with the denominator: above rounds up, below keeps the digits, and an exact tie rounds
        // up only an odd last digit.
        if (inLowRange && inHighRange)
        {
            int compare = BigNumber2.CompareSum(numerator, numerator, denominator);
            if (compare >= 0)
            {
                if (compare > 0)
                {
                    buffer[buffer.bjfy - 1]++;
                    return;
                }

                if ((buffer[buffer.bjfy - 1] - '0') % 2 != 0)
                {
                    buffer[buffer.bjfy - 1]++;
                }
            }

            return;
        }

        if (inLowRange)
        {
            return;
        }

        buffer[buffer.bjfy - 1]++;
    }

    /// <summary>
    /// Writes count digits by long division and rounds the last one half up, checking whether twice
    /// the remainder reaches the denominator.
    /// </summary>
    private static void GenerateCounted(int count, ref int decimalPoint, BigNumber2 numerator, BigNumber2 denominator, ref CharBuffer buffer)
    {
        for (int i = 0; i < count - 1; i++)
        {
            uint digit = numerator.Divide(denominator);
            buffer.Append((char)(digit + '0'));
            numerator.MultiplyByTen();
        }

        uint lastDigit = numerator.Divide(denominator);
        if (BigNumber2.CompareSum(numerator, numerator, denominator) >= 0)
        {
            lastDigit++;
        }

        buffer.Append((char)(lastDigit + '0'));

        // Rounding up a 9 yields ':', the character after '9'; each ':' becomes '0' and carries
        // into the digit before it. Digits 9, 9 and a last 9 rounded up give "99:", then "9:0",
        // then ":00".
        for (int i = count - 1; i > 0; i--)
        {
            if (buffer[i] != ':')
            {
                break;
            }

            buffer[i] = '0';
            buffer[i - 1]++;
        }

        // A carry out of the first digit makes the value one place longer, so ":00" becomes "100"
        // and the point moves one place right.
        if (buffer[0] == ':')
        {
            buffer[0] = '1';
            decimalPoint = decimalPoint + 1;
        }
    }

    /// <summary>
    /// decimalPoint + fractionCount is the number of digits up to the last requested fraction
    /// place, and its sign picks one of the three cases below.
    /// </summary>
    private static void GenerateFixed(int fractionCount, ref int decimalPoint, BigNumber2 numerator, BigNumber2 denominator, ref CharBuffer buffer)
    {
        // The first digit lies beyond the last requested place and cannot round into it, so the
        // result is empty and decimalPoint is set to -fractionCount.
        if (-decimalPoint > fractionCount)
        {
            decimalPoint = -fractionCount;
            buffer.Clear();
            return;
        }

        // The first digit sits just past the last requested place. Scaling the denominator by ten
        // makes the test ask whether the value is at least half a unit of that place. For 0.006
        // with two places, decimalPoint is -2 and the digit 6 gives 0.6 >= 0.5, so the result is
        // "1" with decimalPoint -1, which is 0.01.
        if (-decimalPoint == fractionCount)
        {
            denominator.MultiplyByTen();
            if (BigNumber2.CompareSum(numerator, numerator, denominator) >= 0)
            {
                buffer[0] = '1';
                decimalPoint = decimalPoint + 1;
                return;
            }

            buffer.Clear();
            return;
        }

        GenerateCounted(decimalPoint + fractionCount, ref decimalPoint, numerator, denominator, ref buffer);
    }

    /// <summary>
    /// Multiplies the binary power of the top bit by log10(2) and rounds up. Subtracting 1e-10
    /// keeps a product that should be a whole number from landing just above it and rounding up one
    /// too far. An argument of -52 gives 0 × 0.30103 and an estimate of 0.
    /// </summary>
    private static int EstimatePower(int exponent)
    {
        return (int)Math.Ceiling((exponent + 53 - 1) * 0.30102999566398114 - 1e-10);
    }

    /// <summary>
    /// For a non-negative exponent the value is an integer, so numerator is the significand shifted
    /// by the exponent and denominator is ten to the estimate. With margins, both are doubled and
    /// each delta is two to the exponent, which is half the gap to the neighbouring doubles.
    /// </summary>
    private static void InitializeForPositiveExponent(double value, int estimatedPower, bool needMargins, BigNumber2 numerator, BigNumber2 denominator, BigNumber2 deltaMinus, BigNumber2 deltaPlus)
    {
        ulong bits = (ulong)BitConverter.DoubleToInt64Bits(value);
        numerator.SetFromULong(DoubleBoundaries.GetSignificand(bits));
        numerator.ShiftLeft(DoubleBoundaries.GetExponent(bits));
        denominator.RaiseToPower(10u, estimatedPower);
        if (needMargins)
        {
            denominator.ShiftLeft(1);
            numerator.ShiftLeft(1);
            deltaPlus.SetFromUInt(1u);
            deltaPlus.ShiftLeft(DoubleBoundaries.GetExponent(bits));
            deltaMinus.SetFromUInt(1u);
            deltaMinus.ShiftLeft(DoubleBoundaries.GetExponent(bits));
            // No stored significand bits means a power of two, where the double below is only half
            // as far away. Doubling everything except deltaMinus once more makes deltaPlus twice
            // deltaMinus.
            if ((bits & SignificandMask) == 0ul)
            {
                denominator.ShiftLeft(1);
                numerator.ShiftLeft(1);
                deltaPlus.ShiftLeft(1);
            }
        }
    }

    /// <summary>
    /// For a negative exponent with a non-negative estimate, the binary scale joins ten to the
    /// estimate in the denominator as a left shift by -exponent. Each delta is 1, half a
    /// significand step once numerator and denominator are doubled.
    /// </summary>
    private static void InitializeForNegativeExponentPositivePower(double value, int estimatedPower, bool needMargins, BigNumber2 numerator, BigNumber2 denominator, BigNumber2 deltaMinus, BigNumber2 deltaPlus)
    {
        ulong bits = (ulong)BitConverter.DoubleToInt64Bits(value);
        ulong significand = DoubleBoundaries.GetSignificand(bits);
        int exponent = DoubleBoundaries.GetExponent(bits);
        numerator.SetFromULong(significand);
        denominator.RaiseToPower(10u, estimatedPower);
        denominator.ShiftLeft(-exponent);
        if (needMargins)
        {
            denominator.ShiftLeft(1);
            numerator.ShiftLeft(1);
            deltaPlus.SetFromUInt(1u);
            deltaMinus.SetFromUInt(1u);
            if ((bits & SignificandMask) == 0ul)
            {
                denominator.ShiftLeft(1);
                numerator.ShiftLeft(1);
                deltaPlus.ShiftLeft(1);
            }
        }
    }

    /// <summary>
    /// For a negative exponent with a negative estimate, ten to -estimate multiplies the numerator
    /// instead of dividing, so every value stays an integer, and the denominator holds only two to
    /// -exponent.
    /// </summary>
    private static void InitializeForNegativeExponentNegativePower(double value, int estimatedPower, bool needMargins, BigNumber2 numerator, BigNumber2 denominator, BigNumber2 deltaMinus, BigNumber2 deltaPlus)
    {
        ulong bits = (ulong)BitConverter.DoubleToInt64Bits(value);
        ulong significand = DoubleBoundaries.GetSignificand(bits);
        int exponent = DoubleBoundaries.GetExponent(bits);
        // powerOfTen is the same object as numerator, so the margins must copy it before the
        // significand is multiplied in.
        BigNumber2 powerOfTen = numerator;
        powerOfTen.RaiseToPower(10u, -estimatedPower);
        if (needMargins)
        {
            deltaPlus.CopyFrom(powerOfTen);
            deltaMinus.CopyFrom(powerOfTen);
        }

        numerator.MultiplyByULong(significand);
        denominator.SetFromUInt(1u);
        denominator.ShiftLeft(-exponent);
        if (needMargins)
        {
            numerator.ShiftLeft(1);
            denominator.ShiftLeft(1);
            // This is the same power-of-two case, except when the exponent field is 1. The
            // subnormal doubles just below that have the same spacing, so the lower margin is not
            // halved there.
            if ((bits & SignificandMask) == 0ul && (bits & ExponentMask) != HiddenBit)
            {
                numerator.ShiftLeft(1);
                denominator.ShiftLeft(1);
                deltaPlus.ShiftLeft(1);
            }
        }
    }

    private static void InitializeScaledValues(double value, int estimatedPower, bool needMargins, BigNumber2 numerator, BigNumber2 denominator, BigNumber2 deltaMinus, BigNumber2 deltaPlus)
    {
        if (DoubleBoundaries.GetExponent((ulong)BitConverter.DoubleToInt64Bits(value)) >= 0)
        {
            InitializeForPositiveExponent(value, estimatedPower, needMargins, numerator, denominator, deltaMinus, deltaPlus);
            return;
        }

        if (estimatedPower >= 0)
        {
            InitializeForNegativeExponentPositivePower(value, estimatedPower, needMargins, numerator, denominator, deltaMinus, deltaPlus);
            return;
        }

        InitializeForNegativeExponentNegativePower(value, estimatedPower, needMargins, numerator, denominator, deltaMinus, deltaPlus);
    }

    /// <summary>
    /// If numerator plus deltaPlus already reaches the denominator, the value is at least ten to
    /// the estimate, so the point sits one place further right. Otherwise the estimate stands, and
    /// numerator and margins are scaled by ten so that the first division does not yield 0.
    /// </summary>
    private static void FixupMultiply10(int estimatedPower, bool isEven, out int decimalPoint, BigNumber2 numerator, BigNumber2 denominator, BigNumber2 deltaMinus, BigNumber2 deltaPlus)
    {
        bool inRange;
        if (isEven)
        {
            inRange = BigNumber2.CompareSum(numerator, deltaPlus, denominator) >= 0;
        }
        else
        {
            inRange = BigNumber2.CompareSum(numerator, deltaPlus, denominator) > 0;
        }

        if (inRange)
        {
            decimalPoint = estimatedPower + 1;
            return;
        }

        decimalPoint = estimatedPower;
        numerator.MultiplyByTen();
        // Equal margins are scaled once and copied, which keeps them equal for the shared-object
        // path in GenerateShortest.
        if (BigNumber2.AreEqual(deltaMinus, deltaPlus))
        {
            deltaMinus.MultiplyByTen();
            deltaPlus.CopyFrom(deltaMinus);
            return;
        }

        deltaMinus.MultiplyByTen();
        deltaPlus.MultiplyByTen();
    }
}
