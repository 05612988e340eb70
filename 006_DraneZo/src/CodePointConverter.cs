/*
 * Converts between UTF-16 strings and arrays of Unicode code points, in both directions.
 * ToCodePoints walks the string, joins each high surrogate that is directly followed by a low
 * surrogate into one value of 0x10000 or more, and either throws on an unpaired surrogate or
 * stores _defaultChar in its place. FromCodePoints does the reverse: it splits values from 0x10000
 * through 0x10FFFF into surrogate pairs and throws for surrogate-range values or values of
 * 0x110000 and above. The two methods share no state.
 */
using System;


//Encoding Tricks
internal sealed class CodePointConverter
{
    public static int[] ToCodePoints(string _str, int _defaultChar, bool _throwException)
    {
        var length = _str.Length;
        var maxsize = length;

        if (length == 0)
            return new int[0];

        int c;
        int c2;
        // Sized for the worst case of one code point per char; each combined pair uses two chars
        // but fills one slot, so the tail may stay unused.
        var retBuff = new int[maxsize];
        var retBuffPos = 0;

        for (var i = 0; i < maxsize; i++)
        {
            c = _str[i];

            // handle of surrogates

            if (0xD800 <= c && c < 0xE000)
            {
                int c1 = c;
                // At the end of the string the missing partner reads as 0, which fails the
                // low-surrogate test below.
                c2 = (i + 1 < maxsize) ? _str[i + 1] : 0;
                if (c1 < 0xDC00)
                {
                    if (0xDC00 <= c2 && c2 < 0xE000)
                    {

                        c = (((c1 - 0xD800) << 10) + (c2 - 0xDC00)) + 0x10000;
                        i++;
                    }
                    else
                    {
                        if (_throwException)
                        {
                            throw (new ArgumentException("Incorrect surrogate sequance"));
                        }
                        else
                        {
                            c = _defaultChar;
                        }
                    }

                }
                else
                {
                    // A low surrogate with no high surrogate before it lands here.
                    if (_throwException)
                    {
                        throw (new ArgumentException("Incorrect surrogate sequance"));
                    }
                    else
                    {
                        c = _defaultChar;
                    }
                }
            }

            retBuff[retBuffPos++] = c;

        }

        // With no pairs combined the buffer is exactly full and returned as is; otherwise it is
        // trimmed to the filled length.
        if (retBuffPos == maxsize)
            return retBuff;

        var retBuff2 = new int[retBuffPos];

        Array.Copy(retBuff, 0, retBuff2, 0, retBuffPos);

        return retBuff2;
    }

    public static string FromCodePoints(int[] arr)
    {

        var sb = new System.Text.StringBuilder();

        foreach (var c in arr)
        {
            // 0xFFFF itself takes this branch and is appended as a single char.
            if (c <= 0xFFFF)
            {
                if (c < 0xD800 || c > 0xDFFF)
                {
                    sb.Append((char)c);
                }
                else
                {
                    var hex = CharacterClassifier3.ToHexEscape(c);
                    throw new ArgumentException("Error ARG " + StringSlicer.Slice(hex, 2, hex.Length - 1) + " is surrogate");
                }
                continue;
            }

            if (c < 0x110000)
            {
                // Subtraction binds tighter than the shift; for 0x1F600, 0xF600 >> 10 is 0x3D,
                // giving 0xD83D, and 0xF600 & 0x3FF is 0x200, giving 0xDC00 + 0x200 = 0xDE00.
                var cc = ((c - 0x010000 >> 10) & 0x3FF) + 0xD800;//HI
                var cc2 = ((c - 0x010000) & 0x3FF) + 0xDC00;//LO
                sb.Append((char)cc);
                sb.Append((char)cc2);
                continue;
            }

            // Only values from 0x110000 upward reach this point.
            var hexCode = CharacterClassifier3.ToHexEscape(c);
            throw new ArgumentException("Error ARG " + StringSlicer.Slice(hexCode, 2, hexCode.Length - 1));

        }

        return sb.ToString();
    }

}
