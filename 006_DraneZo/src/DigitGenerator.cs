/// <summary>
/// Turns a double into decimal digit characters in a CharBuffer plus a decimal exponent, using only
/// 64-bit integer arithmetic. TryFormat dispatches by FormatMode: the shortest path scales the
/// value and its lower and upper boundaries by one cached power of ten and emits digits until the
/// remainder falls inside the boundary interval, then AdjustLastDigit checks the last digit. The
/// counted path emits exactly the requested number of digits and rounds through RoundUpDigits. Both
/// report false when the available precision cannot decide the result, and TryFormat then returns
/// -1.
/// </summary>
internal sealed class DigitGenerator
{
    private static bool AdjustLastDigit(ref CharBuffer a, ulong b, ulong c, ulong d, ulong e, ulong f)
    {
        // g and h are the distance to the upper bound, shrunk and grown by the error unit f. Each
        // loop step moves the remainder d up by one last-digit step e and calls Backspace, as long
        // as that brings d closer to g without leaving the interval c; e.g. b = 100, f = 1, c =
        // 200, d = 50, e = 30 steps twice, to d = 110.
        ulong g = b - f, h = b + f;
        for (; d < g && c - d >= e && (d + e < g || g - d >= d + e - g); d += e)
        {
            a.Backspace();
        }

        // If a further step could also land closer to the wider bound h, the correct last digit is
        // ambiguous, so failure is reported.
        if (d < h && c - d >= e && (d + e < h || h - d > d + e - h))
        {
            return false;
        }

        // Success needs d to keep a margin of at least 2f below and 4f above within c; the example
        // gives 2 <= 110 <= 196, so true.
        return 2 * f <= d && d <= c - 4 * f;
    }

    private static bool RoundUpDigits(ref CharBuffer a, ulong b, ulong c, ulong d, ref int e)
    {
        // b is the remainder, c the weight of the last digit and d the error unit; when d is at
        // least half of c, no rounding decision is possible.
        if (d >= c)
        {
            return false;
        }

        if (c - d <= d)
        {
            return false;
        }

        if (c - b > b && c - 2 * b >= 2 * d)
        {
            return true;
        }

        // When the remainder is safely above half a step, the digits round up, carrying through
        // '9' + 1, which is ':' in ASCII: "199" becomes "200", and "999" becomes "100" with the
        // exponent e raised by one.
        if (b > d && c - (b - d) <= (b - d))
        {
            a.buffer[a.length - 1]++;
            for (var f = a.length - 1; f > 0; f--)
            {
                if (a.buffer[f] != ':')
                {
                    break;
                }

                a.buffer[f] = '0';
                a.buffer[f - 1]++;
            }

            if (a.buffer[0] == ':')
            {
                a.buffer[0] = '1';
                e = e + 1;
            }

            return true;
        }

        return false;
    }

    private static void FindLargestPowerOfTen(uint a, int b, out uint c, out int d)
    {
        // Starts from the largest power of ten that b bits can hold and falls through to smaller
        // ones until it is at most a; e.g. a = 12345, b = 14 gives c = 10000, d = 4. a = 0 gives c
        // = 0, d = -1, and a b outside 0 to 32 gives 0 and 0.
        switch (b)
        {
            case 30:
            case 31:
            case 32:
                {
                    if (1000000000 <= a)
                    {
                        c = 1000000000;
                        d = 9;
                        return;
                    }
                    goto case 27;
                }
            case 27:
            case 28:
            case 29:
                {
                    if (100000000 <= a)
                    {
                        c = 100000000;
                        d = 8;
                        return;
                    }
                    goto case 24;
                }
            case 24:
            case 25:
            case 26:
                {
                    if (10000000 <= a)
                    {
                        c = 10000000;
                        d = 7;
                        return;
                    }
                    goto case 20;
                }
            case 20:
            case 21:
            case 22:
            case 23:
                {
                    if (1000000 <= a)
                    {
                        c = 1000000;
                        d = 6;
                        return;
                    }
                    goto case 17;
                }
            case 17:
            case 18:
            case 19:
                {
                    if (100000 <= a)
                    {
                        c = 100000;
                        d = 5;
                        return;
                    }
                    goto case 14;
                }
            case 14:
            case 15:
            case 16:
                {
                    if (10000 <= a)
                    {
                        c = 10000;
                        d = 4;
                        return;
                    }
                    goto case 10;
                }
            case 10:
            case 11:
            case 12:
            case 13:
                {
                    if (1000 <= a)
                    {
                        c = 1000;
                        d = 3;
                        return;
                    }
                    goto case 7;
                }
            case 7:
            case 8:
            case 9:
                {
                    if (100 <= a)
                    {
                        c = 100;
                        d = 2;
                        return;
                    }
                    goto case 4;
                }
            case 4:
            case 5:
            case 6:
                {
                    if (10 <= a)
                    {
                        c = 10;
                        d = 1;
                        return;
                    }
                    goto case 1;
                }
            case 1:
            case 2:
            case 3:
                if (1 <= a)
                {
                    c = 1;
                    d = 0;
                    return;
                }
                goto case 0;
            case 0:
                c = 0;
                d = -1;
                return;
        }

        c = 0;
        d = 0;
    }

    private static bool GenerateShortestDigits(
        ScaledNumber a,
        ScaledNumber b,
        ScaledNumber c,
        ref CharBuffer d,
        int e,
        out int f)
    {
        ulong g = 1;
        // Widens both bounds by one unit g on each side to allow for error in the scaled products;
        // j is the width of that widened interval.
        var r = new ScaledNumber(a.Significand - g, a.Exponent);
        var l = new ScaledNumber(c.Significand + g, c.Exponent);
        var j = ScaledNumber.Subtract(l, r);
        var m = new ScaledNumber(1UL << -b.Exponent, b.Exponent);
        // m is one unit of the integer part; n takes the integer part of the upper bound, cut to
        // 32 bits, and p the fraction below it.
        var n = (uint)(BitShiftExtensions.ShiftRight(l.Significand, -m.Exponent) & 0xFFFFFFFFUL);
        var p = l.Significand & (m.Significand - 1);
        FindLargestPowerOfTen(n, 64 - -m.Exponent, out var t, out var u);
        // f starts as the count of integer digits and drops by one per digit emitted, so at return
        // it is the power of ten of the last digit, negative once fraction digits are written.
        f = u + 1;
        while (f > 0)
        {
            var q = (int)(n / t);
            d.Append((char)('0' + q));
            n %= t;
            f--;
            var v = ((ulong)n << -m.Exponent) + p;
            // Once what is left of the upper bound is below the interval width, the digits so far
            // lie in range and only the last one needs checking.
            if (v < j.Significand)
            {
                return AdjustLastDigit(ref d, ScaledNumber.Subtract(l, b).Significand, j.Significand, v, (ulong)t << -m.Exponent, g);
            }

            t /= 10;
        }

        do
        {
            p *= 5;
            g *= 5;
            j = new ScaledNumber(j.Significand * 5, j.Exponent + 1);
            m = new ScaledNumber(BitShiftExtensions.ShiftRight(m.Significand, 1), m.Exponent + 1);
            var w = (int)(BitShiftExtensions.ShiftRight(p, -m.Exponent) & 0xFFFFFFFFUL);
            d.Append((char)('0' + w));
            p &= m.Significand - 1;
            f--;
        } while (p >= j.Significand);

        return AdjustLastDigit(ref d, ScaledNumber.Subtract(l, b).Significand * g, j.Significand, p, m.Significand, g);
    }

    private static bool GenerateCountedDigits(ScaledNumber a, int b, ref CharBuffer c, out int d)
    {
        ulong e = 1;
        // Same split as in GenerateShortestDigits: h is the integer part and i the fraction; e is
        // the error unit, scaled by ten with each fraction digit.
        var g = new ScaledNumber(1UL << -a.Exponent, a.Exponent);
        var h = (uint)(a.Significand >> -g.Exponent);
        var i = a.Significand & (g.Significand - 1);
        FindLargestPowerOfTen(h, 64 - -g.Exponent, out var j, out var k);
        d = k + 1;
        while (d > 0)
        {
            var l = (int)(h / j);
            c.Append((char)('0' + l));
            b--;
            h %= j;
            d--;
            if (b == 0)
            {
                break;
            }

            j /= 10;
        }

        // Stopping inside the integer part leaves j as the weight of the last digit emitted,
        // because the loop breaks before dividing it.
        if (b == 0)
        {
            var m = ((ulong)h << -g.Exponent) + i;
            return RoundUpDigits(ref c, m, (ulong)j << -g.Exponent, e, ref d);
        }

        // Fraction digits come out only while the fraction exceeds the error; if that stops before
        // b reaches zero, false is returned.
        while (b > 0 && i > e)
        {
            i *= 10;
            e *= 10;
            var n = (int)(i >> -g.Exponent);
            c.Append((char)('0' + n));
            b--;
            i &= g.Significand - 1;
            d--;
        }

        if (b != 0)
        {
            return false;
        }

        return RoundUpDigits(ref c, i, g.Significand, e, ref d);
    }

    private static bool TryFormatShortest(double a, ref CharBuffer b, out int c)
    {
        var bits = (ulong)System.BitConverter.DoubleToInt64Bits(a);
        var d = DoubleBoundaries.NormalizeDouble(bits);
        var l = DoubleBoundaries.GetBoundaries(bits);
        var g = l.Lower;
        var h = l.Upper;
        // Picks one cached power of ten from a window derived from the value's exponent. The value
        // and both boundaries are multiplied by it, and its decimal exponent s is later taken back
        // out of the digit exponent t.
        var r = PowerCache.GetCachedPower(-60 - (d.Exponent + 64), -32 - (d.Exponent + 64));
        var s = r.decimalExponent;
        var e = r.significand;
        var i = ScaledNumber.Multiply(d, e);
        var j = ScaledNumber.Multiply(g, e);
        var k = ScaledNumber.Multiply(h, e);
        bool v = GenerateShortestDigits(j, i, k, ref b, s, out int t), u = v;
        c = -s + t;
        return u;
    }

    private static bool TryFormatCounted(double a, int b, ref CharBuffer c, out int d)
    {
        var e = DoubleBoundaries.NormalizeDouble((ulong)System.BitConverter.DoubleToInt64Bits(a));
        var h = PowerCache.GetCachedPower(-60 - (e.Exponent + 64), -32 - (e.Exponent + 64));
        var i = h.decimalExponent;
        var j = h.significand;
        bool k = GenerateCountedDigits(ScaledNumber.Multiply(e, j), b, ref c, out int l), f = k;
        d = -i + l;
        return f;
    }

    public static bool TryFormat(double a, FormatMode b, int c, out int d, ref CharBuffer e)
    {
        var f = false;
        var g = 0;
        switch (b)
        {
            case FormatMode.CanonicalShortest:
                f = TryFormatShortest(a, ref e, out g);
                break;
            case FormatMode.CanonicalExact:
                f = TryFormatCounted(a, c, ref e, out g);
                break;
            default:
                ThrowHelper2.ThrowOutOfRangeDefault();
                break;
        }

        // d adds the digit count to the exponent g of the last digit, e.g. 3 digits with g = -1
        // give d = 2; an undecided format reports -1 instead.
        if (f)
        {
            // `e.length` is the number of digits in the `e.buffer` array
            d = e.length + g;
            return true;
        }

        d = -1;
        return false;
    }
}
