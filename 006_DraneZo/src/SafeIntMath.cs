/*
 * Static integer helpers for fixed-point arithmetic, plus a sampled MD5 fingerprint of a stream.
 * Many helpers work on magnitudes and track the sign in a flag. They split or bound intermediates
 * so that products and sums stay within 32 bits. Failures are reported through ref flags that are
 * only ever set to true, so callers initialise them and can check once after a chain of calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

internal sealed class SafeIntMath
{
    internal static bool IsOdd(int value)
    {
        return value % 2 != 0;
    }

    /// <summary>
    /// Odd values round toward positive infinity, so 5 gives 3 and -3 gives -1.
    /// </summary>
    internal static int HalfRoundUp(int value)
    {
        if (!SafeIntMath.IsOdd(value))
        {
            return value / 2;
        }
        return (value + 1) / 2;
    }

    /// <summary>
    /// Reads digits[0..count-1] as the decimal fraction 0.d0d1… and returns it scaled by 65536,
    /// rounded. It works from the last digit: each step adds the digit times 2^17 and divides by
    /// ten, and the final step halves with round-up. For example, digits {2, 5} reach 65536, then
    /// 32768, and the method returns 16384.
    /// </summary>
    internal static int SumScaled(int[] digits, byte count)
    {
        int sum = 0;
        while (count > 0)
        {
            count -= 1;
            sum = (sum + digits[(int)count] * 131072) / 10;
        }
        return (sum + 1) / 2;
    }

    internal static int MulChecked(int factor, int value, int offset, ref bool overflow)
    {
        return SafeIntMath.MulAddBounded(factor, value, offset, 1073741823, ref overflow);
    }

    internal static int MulBounded(int factor, int value, ref bool overflow)
    {
        return SafeIntMath.MulAddBounded(factor, value, 0, int.MaxValue, ref overflow);
    }

    /// <summary>
    /// Returns factor * value + offset only when the result lies within [-limit, limit]; otherwise
    /// it sets overflow and returns 0. A negative factor is folded into value so the bound tests
    /// divide by a positive factor. A zero factor returns offset unchecked. For example, factor 3,
    /// value 5, offset 2 and limit 100 pass, because 5 ≤ 98/3 and -5 ≤ 102/3, giving 17.
    /// </summary>
    private static int MulAddBounded(int factor, int value, int offset, int limit, ref bool overflow)
    {
        if (factor == 0)
        {
            return offset;
        }
        if (factor < 0)
        {
            value = -value;
            factor = -factor;
        }
        if (value > (limit - offset) / factor || -value > (limit + offset) / factor)
        {
            overflow = true;
            return 0;
        }
        return factor * value + offset;
    }

    /// <summary>
    /// Keeps left ± right within [-limit, limit] by testing against limit - left or -limit - left
    /// instead of forming the sum first. For example, with limit 100, left 90 and right 20, the
    /// test 20 &gt; 10 sets overflow and the method returns 0.
    /// </summary>
    internal static int AddChecked(int left, int right, int limit, bool subtract, ref bool overflow)
    {
        if (subtract)
        {
            right = -right;
        }
        if (left >= 0)
        {
            if (right > limit - left)
            {
                overflow = true;
                return 0;
            }
        }
        else if (right < -limit - left)
        {
            overflow = true;
            return 0;
        }
        return left + right;
    }

    /// <summary>
    /// The quotient truncates toward zero. The remainder is |dividend| mod |divisor| and takes the
    /// divisor's sign, so 7 and -2 give -3 remainder -1. A zero divisor returns 0 and hands back
    /// the dividend as the remainder.
    /// </summary>
    internal static int DivRem(int dividend, int divisor, ref bool divideByZero, ref int remainder)
    {
        if (divisor == 0)
        {
            divideByZero = true;
            remainder = dividend;
            return 0;
        }
        bool negate = divisor < 0;
        if (negate)
        {
            dividend = -dividend;
            divisor = -divisor;
        }
        remainder = ((dividend >= 0) ? ((!negate) ? (dividend % divisor) : (-(dividend % divisor))) : ((!negate) ? (-dividend % divisor) : (-(-dividend % divisor))));
        if (dividend >= 0)
        {
            return dividend / divisor;
        }
        return -(-dividend / divisor);
    }

    /// <summary>
    /// Computes value * multiplier / divisor without a 64-bit product. It splits value into 15-bit
    /// halves (32768 = 2^15) and carries the high part's remainder into the low half. For example,
    /// 100000, 3 and 7 give low 5088, high 9 and rest 70624, so the result is 42857 with remainder
    /// 1, matching 300000/7. The remainder takes value's sign.
    /// </summary>
    internal static int MulWide(int value, int multiplier, int divisor, ref bool overflow, ref int remainder)
    {
        bool positive = value >= 0;
        if (!positive)
        {
            value = -value;
        }
        int low = value % 32768 * multiplier;
        int high = value / 32768 * multiplier + low / 32768;
        int rest = high % divisor * 32768 + low % 32768;
        if (high / divisor >= 32768)
        {
            overflow = true;
        }
        else
        {
            high = 32768 * (high / divisor) + rest / divisor;
        }
        if (positive)
        {
            remainder = rest % divisor;
            return high;
        }
        remainder = -(rest % divisor);
        return -high;
    }

    /// <summary>
    /// Returns the cube of a scaled ratio divided by 2^18, rounded. 7230584 is the largest value
    /// whose product with 297 fits in an int, so larger values use scale / 297 instead, or the raw
    /// value when scale is below 1663497. 1290 is the largest ratio whose cube plus 131072 fits, so
    /// bigger ratios return 10000. For example, value 1000 with scale 297 gives ratio 1000 and
    /// result 3815.
    /// </summary>
    internal static int ComputeCube(int value, int scale)
    {
        if (value == 0)
        {
            return 0;
        }
        if (scale <= 0)
        {
            return 10000;
        }
        int ratio;
        if (value <= 7230584)
        {
            ratio = value * 297 / scale;
        }
        else if (scale >= 1663497)
        {
            ratio = value / (scale / 297);
        }
        else
        {
            ratio = value;
        }
        if (ratio > 1290)
        {
            return 10000;
        }
        return (ratio * ratio * ratio + 131072) / 262144;
    }

    /// <summary>
    /// Hashes ten evenly spaced chunks instead of the whole stream: 10% of its length above 50000
    /// bytes, otherwise 50%. For 100000 bytes, that means 1000 bytes read at offsets 0, 10000, …,
    /// 90000 into a 10000-byte buffer. The stream must support Length and Position.
    /// </summary>
    internal static string ComputeSampledHash(Stream stream)
    {
        long length = stream.Length;
        float fraction = (length > 50000L) ? 0.1f : 0.5f;
        int sampleCount = 10;
        int sampleSize = (int)((float)length * fraction);
        int chunkSize = sampleSize / sampleCount;
        byte[] buffer = new byte[sampleSize];
        for (int i = 0; i < sampleCount; i++)
        {
            stream.Position = i * (length / sampleCount);
            stream.Read(buffer, i * chunkSize, chunkSize);
        }
        using (MD5 md5 = MD5.Create())
        {
            return BitConverter.ToString(md5.ComputeHash(buffer)).Replace(StringTable5.Lookup(-844748075), string.Empty).ToLowerInvariant();
        }
    }

    /// <summary>
    /// Rounds halves away from zero by testing whether twice the remainder reaches the divisor,
    /// written as (r - d) + r &gt;= 0. For 7/2, the remainder 1 gives 0, so 3 becomes 4, and -7/2
    /// gives -4. Unlike the ref flags elsewhere, divideByZero is always assigned.
    /// </summary>
    internal static int DivRoundNearest(int dividend, int divisor, out bool divideByZero)
    {
        if (divisor == 0)
        {
            divideByZero = true;
            return 0;
        }
        divideByZero = false;
        bool negative = divisor < 0;
        if (negative)
        {
            divisor = -divisor;
        }
        if (dividend < 0)
        {
            dividend = -dividend;
            negative = !negative;
        }
        int quotient = dividend / divisor;
        dividend -= quotient * divisor;
        divisor = dividend - divisor;
        if (divisor + dividend >= 0)
        {
            quotient++;
        }
        if (negative)
        {
            quotient = -quotient;
        }
        return quotient;
    }

    /// <summary>
    /// Returns left * right / divisor rounded to nearest, and fails once the magnitude passes
    /// limit. Whole parts from right/divisor and then left/divisor are added with a bound check at
    /// each step. The two leftover remainders are multiplied by a shift-and-add loop over right's
    /// bits, which keeps a running remainder in balance. For example, 10, 7 and 4 give 10, then 16,
    /// and the leftovers 2 and 3 add 2, so the result is 18.
    /// </summary>
    internal static int MulDivBounded(int left, int right, int divisor, int limit, ref bool overflow)
    {
        if (divisor == 0)
        {
            overflow = true;
            return 0;
        }
        bool negative = divisor < 0;
        if (negative)
        {
            divisor = -divisor;
        }
        if (left == 0)
        {
            return 0;
        }
        if (left < 0)
        {
            left = -left;
            negative = !negative;
        }
        if (right < 0)
        {
            right = -right;
            negative = !negative;
        }
        int part = right / divisor;
        if (part > limit / left)
        {
            overflow = true;
            return 0;
        }
        int result = part * left;
        right -= part * divisor;
        if (right != 0)
        {
            part = left / divisor;
            if (part > (limit - result) / right)
            {
                overflow = true;
                return 0;
            }
            result += part * right;
            left -= part * divisor;
            if (left != 0)
            {
                if (left < right)
                {
                    part = left;
                    left = right;
                    right = part;
                }
                int extra = 0;
                int balance = divisor / 2 - divisor;
                int threshold = -balance;
                while (true)
                {
                    if (SafeIntMath.IsOdd(right))
                    {
                        balance += left;
                        if (balance >= 0)
                        {
                            balance -= divisor;
                            extra++;
                        }
                    }
                    right /= 2;
                    if (right == 0)
                    {
                        break;
                    }
                    if (left >= threshold)
                    {
                        part = left - divisor;
                        left = part + left;
                        extra += right;
                        if (left < right)
                        {
                            if (left == 0)
                            {
                                break;
                            }
                            part = left;
                            left = right;
                            right = part;
                        }
                    }
                    else
                    {
                        left += left;
                    }
                }
                if (extra > limit - result)
                {
                    overflow = true;
                    return 0;
                }
                result += extra;
            }
        }
        if (negative)
        {
            result = -result;
        }
        return result;
    }

    internal static int Clamp(int value, int min, int max)
    {
        if (value >= min)
        {
            if (value <= max)
            {
                return value;
            }
            return max;
        }
        return min;
    }

    /// <summary>
    /// Uses the same split product as MulWide, then rounds the magnitude half up from the final
    /// remainder. For example, 100000 * 3 / 7 leaves remainder 1 and stays 42857.
    /// </summary>
    internal static int MulRound(int value, int multiplier, int divisor, ref bool overflow)
    {
        bool positive = value >= 0;
        if (!positive)
        {
            value = -value;
        }
        int low = value % 32768 * multiplier;
        int high = value / 32768 * multiplier + low / 32768;
        int rest = high % divisor * 32768 + low % 32768;
        if (high / divisor >= 32768)
        {
            overflow = true;
        }
        else
        {
            high = 32768 * (high / divisor) + rest / divisor;
        }
        int fraction = rest % divisor;
        if (2 * fraction >= divisor)
        {
            high++;
        }
        if (!positive)
        {
            return -high;
        }
        return high;
    }

    /// <summary>
    /// Returns dividend / divisor with 28 fractional bits (2^28 = 268435456), saturating when the
    /// whole part is 8 or more. The loop shifts one quotient bit per step in behind a leading 1
    /// until fraction reaches 2^28, and the (quotient - 1) term cancels that bit. For example, 1/2
    /// ends with fraction 3·2^27 and returns 2^27.
    /// </summary>
    internal static int DivChecked(int dividend, int divisor, ref bool overflow)
    {
        bool negative = dividend < 0;
        if (negative)
        {
            dividend = -dividend;
        }
        if (divisor <= 0)
        {
            divisor = -divisor;
            negative = !negative;
        }
        int quotient = dividend / divisor;
        dividend %= divisor;
        if (quotient >= 8)
        {
            overflow = true;
            if (!negative)
            {
                return int.MaxValue;
            }
            return -2147483647;
        }
        quotient = (quotient - 1) * 268435456;
        int fraction = 1;
        do
        {
            int step = dividend - divisor;
            dividend += step;
            if (dividend >= 0)
            {
                fraction = fraction + fraction + 1;
                continue;
            }
            fraction += fraction;
            dividend += divisor;
        }
        while (fraction < 268435456);
        int lastStep = dividend - divisor;
        if (lastStep + dividend >= 0)
        {
            fraction++;
        }
        if (!negative)
        {
            return fraction + quotient;
        }
        return -(fraction + quotient);
    }

    /// <summary>
    /// Multiplies value by scale read with 28 fractional bits, rounded to nearest. The whole part
    /// of scale multiplies directly. Its fractional bits, with a 2^28 sentinel added, are consumed
    /// lowest first, and the 2^27 start supplies the final half. Values of 2^30 or more average as
    /// fp + (value - fp)/2 to avoid overflow. For example, 1000 with scale 2^27 gives 500.
    /// </summary>
    internal static int SqrtChecked(int value, int scale, ref bool overflow)
    {
        bool negative = scale < 0;
        if (negative)
        {
            scale = -scale;
        }
        if (value < 0)
        {
            value = -value;
            negative = !negative;
        }
        int integerPart;
        if (scale < 268435456)
        {
            integerPart = 0;
        }
        else
        {
            integerPart = scale / 268435456;
            scale %= 268435456;
            if (value > int.MaxValue / integerPart)
            {
                overflow = true;
                integerPart = int.MaxValue;
            }
            else
            {
                integerPart *= value;
            }
        }
        scale += 268435456;
        int fractionPart = 134217728;
        if (value >= 1073741824)
        {
            do
            {
                fractionPart = (SafeIntMath.IsOdd(scale) ? (fractionPart + (value - fractionPart) / 2) : (fractionPart / 2));
                scale /= 2;
            }
            while (scale != 1);
        }
        else
        {
            do
            {
                fractionPart = (SafeIntMath.IsOdd(scale) ? ((fractionPart + value) / 2) : (fractionPart / 2));
                scale /= 2;
            }
            while (scale != 1);
        }
        if (integerPart - 2147483647 + fractionPart > 0)
        {
            overflow = true;
            integerPart = int.MaxValue - fractionPart;
        }
        if (!negative)
        {
            return integerPart + fractionPart;
        }
        return -(integerPart + fractionPart);
    }
}
