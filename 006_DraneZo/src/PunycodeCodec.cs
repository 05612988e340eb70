/*
 * Converts between Unicode strings and Punycode, the scheme that spells non-ASCII text with ASCII
 * letters, digits and hyphens. It uses base 36, thresholds 1 to 26, skew 38, damping 700, initial
 * bias 72 and initial code point 128. Encode and Decode read their input through CharCursor3,
 * share Adapt and the digit maps, and return an empty Maybe on invalid input or integer overflow.
 */
using System.Text;

internal sealed class PunycodeCodec
{
    /// <summary>
    /// Rescales the bias after each encoded code point. For example, a first delta of 1000 with one
    /// point gives 1000 / 700 = 1, plus 1 / 1, which is 2; that is below 455, so the bias is 36 * 2
    /// / 40 = 1.
    /// </summary>
    private int Adapt(int delta, int numPoints, bool firstTime)
    {
        delta /= (firstTime ? 700 : 2);
        delta += delta / numPoints;
        var k = 0;
        while (delta > 455)
        {
            delta /= 35;
            k += 36;
        }

        return k + 36 * delta / (delta + 38);
    }

    /// <summary>
    /// Digits '0' to '9' map to 26 to 35 and letters of either case map to 0 to 25; anything else
    /// yields 36, which Decode rejects.
    /// </summary>
    private int DecodeDigit(int codePoint)
    {
        int result;
        if ((uint)(codePoint - 48) < 10)
        {
            result = codePoint - 22;
        }
        else if ((uint)(codePoint - 65) < 26)
        {
            result = codePoint - 65;
        }
        else if ((uint)(codePoint - 97) < 26)
        {
            result = codePoint - 97;
        }
        else
        {
            result = 36;
        }

        return result;
    }

    /// <summary>
    /// Reverses DecodeDigit for 0 to 35: 0 to 25 give lowercase 'a' to 'z', and 26 to 35 add 22 to
    /// reach '0' to '9'.
    /// </summary>
    private char EncodeDigit(int digit)
    {
        return (char)((digit >= 26) ? (digit + 22) : (digit + 97));
    }

    /// <summary>
    /// Counts code points by subtracting one for each low surrogate, so a surrogate pair counts
    /// once.
    /// </summary>
    private static int CodePointCount(StringBuilder sb)
    {
        var count = sb.Length;
        for (var j = 0; j < sb.Length; j++)
        {
            if (char.IsLowSurrogate(sb[j]))
            {
                count--;
            }
        }

        return count;
    }

    /// <summary>
    /// Steps over surrogate pairs as two code units; an index past the end stops at sb.Length.
    /// </summary>
    private static int CodeUnitIndex(StringBuilder sb, int codePointIndex)
    {
        var index = 0;
        while (codePointIndex > 0 && index < sb.Length)
        {
            index += char.IsHighSurrogate(sb[index]) ? 2 : 1;
            codePointIndex--;
        }

        return index;
    }

    public Maybe<string> Encode(string input)
    {
        var cursor = new CharCursor3(input);
        var stringBuilder = new StringBuilder();
        var n = 128;
        var delta = 0;
        var handled = 0;
        var bias = 72;
        // The cursor needs Advance before its first code point is read, both here and after each
        // Reset.
        cursor.Advance();
        while (!cursor.AtEnd())
        {
            if (cursor.CurrentCodePoint() < 128)
            {
                cursor.AppendCurrent(stringBuilder, false);
                handled++;
            }

            cursor.Advance();
        }

        var basicCount = handled;
        if (basicCount > 0)
        {
            stringBuilder.Append('-');
        }

        while (handled < cursor.Length())
        {
            var next = int.MaxValue;
            cursor.Reset();
            cursor.Advance();
            while (!cursor.AtEnd())
            {
                if (cursor.CurrentCodePoint() >= n && cursor.CurrentCodePoint() < next)
                {
                    next = cursor.CurrentCodePoint();
                }

                cursor.Advance();
            }

            // Checks that (next - n) * (handled + 1) still fits in delta before it is added.
            if (next - n > (int.MaxValue - delta) / (handled + 1))
            {
                StringBuilderPool.Return(stringBuilder);
                return new Maybe<string>();
            }

            delta += (next - n) * (handled + 1);
            n = next;
            cursor.Reset();
            cursor.Advance();
            while (!cursor.AtEnd())
            {
                // Every smaller code point bumps delta, and a wrap to a negative value is treated
                // as overflow.
                if (cursor.CurrentCodePoint() < n && ++delta < 0)
                {
                    StringBuilderPool.Return(stringBuilder);
                    return new Maybe<string>();
                }

                if (cursor.CurrentCodePoint() == n)
                {
                    var q = delta;
                    for (var k = 36; ; k += 36)
                    {
                        // The threshold t is clamped between 1 and 26. With bias 72, k = 36 and k
                        // = 72 give 1, and k = 108 gives 26.
                        var t = k <= bias
                            ? 1
                            : (k >= bias + 26 ? 26 : k - bias);
                        if (q < t)
                        {
                            break;
                        }

                        stringBuilder.Append(
                            EncodeDigit(
                                t + (q - t) % (36 - t)));
                        q = (q - t) / (36 - t);
                    }

                    stringBuilder.Append(EncodeDigit(q));
                    // The first non-basic point uses the damped form of Adapt; later points use
                    // the halving form.
                    bias = Adapt(delta, handled + 1, handled == basicCount);
                    delta = 0;
                    handled++;
                }

                cursor.Advance();
            }

            delta++;
            n++;
        }

        var result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return new Maybe<string>(result);
    }

    public Maybe<string> Decode(string input)
    {
        var n = 128;
        var i = 0;
        var bias = 72;
        var cursor = new CharCursor3(input);
        var stringBuilder = StringBuilderPool.Rent();
        // Records the code point position of the last hyphen, since any earlier hyphens belong to
        // the basic part.
        var lastDelimiter = -1;
        var position = 0;
        cursor.Advance();
        while (!cursor.AtEnd())
        {
            if (cursor.CurrentCodePoint() == 45)
            {
                lastDelimiter = position;
            }

            position++;
            cursor.Advance();
        }

        cursor.Reset();
        // Copies everything before the last hyphen and rejects non-ASCII there. It then steps onto
        // the hyphen, so the next Advance lands just after it.
        if (lastDelimiter != -1)
        {
            for (var j = 0; j < lastDelimiter; j++)
            {
                cursor.Advance();
                if (cursor.CurrentCodePoint() >= 128)
                {
                    StringBuilderPool.Return(stringBuilder);
                    return new Maybe<string>();
                }

                cursor.AppendCurrent(stringBuilder, false);
            }

            cursor.Advance();
        }

        cursor.Advance();
        while (!cursor.AtEnd())
        {
            var oldI = i;
            var w = 1;
            var k = 36;
            while (true)
            {
                if (cursor.AtEnd())
                {
                    StringBuilderPool.Return(stringBuilder);
                    return new Maybe<string>();
                }

                var digit = DecodeDigit(cursor.CurrentCodePoint());
                cursor.Advance();
                if (digit >= 36)
                {
                    StringBuilderPool.Return(stringBuilder);
                    return new Maybe<string>();
                }

                if (digit > (int.MaxValue - i) / w)
                {
                    StringBuilderPool.Return(stringBuilder);
                    return new Maybe<string>();
                }

                i += digit * w;
                var t = k <= bias
                    ? 1
                    : (k >= bias + 26 ? 26 : k - bias);
                if (digit < t)
                {
                    break;
                }

                if (w > int.MaxValue / (36 - t))
                {
                    StringBuilderPool.Return(stringBuilder);
                    return new Maybe<string>();
                }

                w *= 36 - t;
                k += 36;
            }

            // count + 1 is the output length once this code point is inserted. For example, with 3
            // code points and i = 9, n grows by 9 / 4 = 2 and the insertion index is 9 % 4 = 1.
            var count = CodePointCount(stringBuilder);
            bias = Adapt(i - oldI, count + 1, oldI == 0);
            if (i / (count + 1) > int.MaxValue - n)
            {
                StringBuilderPool.Return(stringBuilder);
                return new Maybe<string>();
            }

            n += i / (count + 1);
            i %= count + 1;
            // Values above 0x10FFFF or inside the surrogate range cannot form a code point and are
            // rejected.
            if (n > 0x10FFFF || (n >= 0xD800 && n <= 0xDFFF))
            {
                StringBuilderPool.Return(stringBuilder);
                return new Maybe<string>();
            }

            // The code point position i is turned into a code unit index, so earlier surrogate
            // pairs are stepped over correctly.
            stringBuilder.Insert(CodeUnitIndex(stringBuilder, i), char.ConvertFromUtf32(n));
            i++;
        }

        var result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return new Maybe<string>(result);
    }
}
