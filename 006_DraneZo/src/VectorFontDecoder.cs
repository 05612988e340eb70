/*
 * Interprets a string as drawing commands applied to a graphics state, reading variable-length
 * numbers with ReadNumber. Both methods share the thread-static cursor: a command starts at it,
 * ReadNumber leaves it on a number's last character, and RunCommands steps past that. Underline
 * and font are saved first and restored at the end and before the index error is thrown.
 */
using System;

internal sealed class VectorFontDecoder
{
    /// <summary>
    /// The read position is kept per thread, so concurrent calls to RunCommands do not share it.
    /// </summary>
    [ThreadStatic]
    private static int cursor;

    public static void RunCommands(IGraphicsState4 state, string data)
    {
        var array = data.ToCharArray();
        // Numbers are read in mode 6 until a '7' command switches to mode 5 for the rest of the
        // string.
        var mode = 6;
        var resolution = 1f;
        // Resetting the cursor here means a nested call on the same thread would lose the outer
        // call's position.
        cursor = 0;
        var underline = state.IsUnderline();
        var savedFont = (ValueSeries)state.GetFont().Clone();
        state.SetUnderline(true);
        state.SetBold(true);
        while (cursor < array.Length)
        {
            var c = array[cursor];
            switch (c)
            {
                case '7':
                    mode = 5;
                    break;
                case ':':
                    {
                        cursor = checked(cursor + 1);
                        // The number is a 1-based index read at resolution 1, so only values 1 and
                        // 2 pass, selecting index 0 or 1.
                        var index = (int)ReadNumber(array, mode, 1f) - 1;
                        if (index < 0 || index > 1)
                        {
                            state.SetUnderline(underline);
                            state.SetFont(savedFont);
                            throw new SystemException(StringDecoder2.GetString(1581192273));
                        }

                        state.GetFont().SetActiveIndex(index);
                        break;
                    }
                case '<':
                    state.SetBold(false);
                    break;
                case '>':
                    {
                        cursor = checked(cursor + 1);
                        var shift = (int)ReadNumber(array, mode, 1f);
                        // The shift sets the coordinate resolution; for example, 3 gives 1/8. C#
                        // masks the shift count to its low five bits.
                        resolution = 1f / (1 << shift);
                        break;
                    }
                case '=':
                    state.SetUnderline(false);
                    break;
                default:
                    // Any other character above '>' starts a coordinate pair, and that command
                    // character is itself the first digit. The extra step skips the first number's
                    // last character, and the loop's step skips the second number's.
                    if (c > '>')
                    {
                        var item = ReadNumber(array, mode, resolution);
                        cursor = checked(cursor + 1);
                        var item2 = ReadNumber(array, mode, resolution);
                        state.ApplyTransform(new float[2] { item, item2 });
                        break;
                    }
                    // Characters at or below '>' that are not commands are reported by code and
                    // skipped.
                    Console.Out.WriteLine(StringDecoder2.GetString(1581192204) + ((int)c).ToString());
                    break;
            }

            cursor = checked(cursor + 1);
        }

        state.SetUnderline(underline);
        state.SetFont(savedFont);
    }

    /// <summary>
    /// Decodes one number from the cursor, least significant digit first. In mode 5, '?' to '^' are
    /// continuation digits 0 to 31 and '_' to '~' end the number. The first digit's low bit is the
    /// sign, and scale starts at half the resolution. Example at resolution 1: 'B' gives 3, so sign
    /// −1 and 1 is added; '`' adds 1 × 16; the result is −17.
    /// </summary>
    private static float ReadNumber(char[] chars, int mode, float res)
    {
        var sign = 0;
        float value;
        float scale;
        if (mode == 5)
        {
            value = 0f;
            scale = res * 0.5f;
            while (cursor < chars.Length)
            {
                var c = chars[cursor];
                if (c >= '_' && c < 127)
                {
                    if (sign == 0)
                    {
                        if ((c - 95 & 1) == 1)
                        {
                            sign = -1;
                        }
                        else
                        {
                            sign = 1;
                        }

                        value += (c - 95 & -2) * scale;
                    }
                    else
                    {
                        value += (c - 95) * scale;
                    }

                    break;
                }

                // Characters below '?' are skipped: carriage return and line feed silently, any
                // other with its code printed.
                if (c < '?')
                {
                    if (c != '\r' && c != '\n')
                    {
                        Console.Out.WriteLine(StringDecoder2.GetString(1581192230) + ((int)c).ToString());
                    }
                }
                else
                {
                    if (sign == 0)
                    {
                        if ((c - 63 & 1) == 1)
                        {
                            sign = -1;
                        }
                        else
                        {
                            sign = 1;
                        }

                        value += (c - 63 & -2) * scale;
                    }
                    else
                    {
                        value += (c - 63) * scale;
                    }

                    scale *= 32f;
                }

                cursor = checked(cursor + 1);
            }
        }
        else
        {
            // Mode 6 works the same way, with final digits from code 191 to 254 and a factor of 64
            // between digits.
            value = 0f;
            scale = res * 0.5f;
            while (cursor < chars.Length)
            {
                var c = chars[cursor];
                if (c >= 191 && c < 255)
                {
                    if (sign == 0)
                    {
                        if ((c - 191 & 1) == 1)
                        {
                            sign = -1;
                        }
                        else
                        {
                            sign = 1;
                        }

                        value += (c - 191 & -2) * scale;
                    }
                    else
                    {
                        value += (c - 191) * scale;
                    }

                    break;
                }

                if (c < '?')
                {
                    if (c != '\r' && c != '\n')
                    {
                        Console.Out.WriteLine(StringDecoder2.GetString(1581192230) + ((int)c).ToString());
                    }
                }
                else
                {
                    if (sign == 0)
                    {
                        if ((c - 63 & 1) == 1)
                        {
                            sign = -1;
                        }
                        else
                        {
                            sign = 1;
                        }

                        value += (c - 63 & -2) * scale;
                    }
                    else
                    {
                        value += (c - 63) * scale;
                    }

                    scale *= 64f;
                }

                cursor = checked(cursor + 1);
            }
        }

        // If no digit was read, sign is still 0 and the result is 0.
        return value * (float)sign;
    }
}
