/*
 * Applies a compact character-coded command string to a graphics context. Single characters switch
 * the number encoding, select a font index, turn off filling, set a scale, or disable the context.
 * Any character above '>' starts a pair of encoded numbers that become a dash and gap pattern.
 * ReadNumber and ApplyCommands share one static cursor. The context's enabled flag and a clone of
 * its font are saved first and restored after all commands run.
 */
using System;
internal sealed class PathCommandParser
{
    /// <summary>
    /// ReadNumber leaves this cursor on the character that ended the number, and the caller's loop
    /// increment steps past it.
    /// </summary>
    private static int position;

    static PathCommandParser() { }

    public static void ApplyCommands(IGraphicsContext context, string commands)
    {
        bool wasEnabled = context.IsEnabled(); ValueSeries savedFont = (ValueSeries)context.GetFont().Clone();
        // Mode 6 ends numbers with characters 191–254 until a '7' command switches to mode 5,
        // which ends them with '_' to '~'.
        int mode = 6; float scale = 1.0f; context.SetEnabled(true); context.SetFilled(true); char[] chars = commands.ToCharArray(); position = 0;
        // ':' accepts only 1 or 2 and stores it 0-based, throwing otherwise. '>' sets scale to
        // 1/2^n, so 3 gives 0.125. In the default branch the command character itself is the first
        // digit of the dash value.
        for (; position < chars.Length; position++) { char command = chars[position]; switch (command) { case '7': { mode = 5; break; } case ':': { position++; int index = (int)ReadNumber(chars, mode, 1.0f) - 1; if (index < 0 || index > 1) throw new SystemException(StringTable5.Lookup(-844189743)); context.GetFont().SetIndex(index); break; } case '<': { context.SetFilled(false); break; } case '>': { position++; int shift = (int)ReadNumber(chars, mode, 1.0f); scale = 1.0f / (1 << shift); break; } case '=': { context.SetEnabled(false); break; } default: { if (command > '>') { float dash = ReadNumber(chars, mode, scale); position++; float gap = ReadNumber(chars, mode, scale); context.SetDashPattern(new float[2] { dash, gap }); } else { System.Console.Out.WriteLine(StringTable5.Lookup(-844189700) + (int)command); } break; } } }
        context.SetEnabled(wasEnabled); context.SetFont(savedFont);
    }

    /// <summary>
    /// Each digit from '?' upward adds (c-63)*step, then step grows by 32 in mode 5 or by 64
    /// otherwise, starting from scale*0.5. The terminating character adds its own offset and ends
    /// the number. In mode 5 with scale 1, "A`" gives 2*0.5=1 and then 1*16, for 17.
    /// </summary>
    private static float ReadNumber(char[] chars, int mode, float scale)
    {
        int sign = 0; float value, step;
        if (mode == 5)
        {
            value = 0.0f; step = scale * 0.5f;
            while (position < chars.Length) {
                char current = chars[position];
                if (current >= '_' && current < '\x7f') {
                    // The first digit's low bit is the sign (1 means negative) and is masked out
                    // of its magnitude. If the input ends before any digit, sign stays 0 and the
                    // result is 0.
                    if (sign == 0) { if (((current - 95) & 1) == 1) sign = -1; else sign = 1; value += ((current - 95) & ~1) * step; break; }
                    value += ((current - 95)) * step; break;
                }
                // Characters below '?' are skipped; any other than CR and LF are printed with
                // their code.
                if (current < '?') { if (current != '\r' && current != '\n') System.Console.Out.WriteLine(StringTable5.Lookup(-844189790) + ((int)current)); }
                else { if (sign == 0) { if (((current - 63) & 1) == 1) sign = -1; else sign = 1; value += ((current - 63) & ~1) * step; } else { value += ((current - 63)) * step; } step = (float)(step * 32.0f); }
                position++;
            }
        }
        else
        {
            value = 0.0f; step = scale * 0.5f;
            while (position < chars.Length) {
                char current = chars[position];
                if (current >= 191 && current < 255) {
                    if (sign == 0) { if (((current - 191) & 1) == 1) sign = -1; else sign = 1; value += ((current - 191) & ~1) * step; break; }
                    value += ((current - 191)) * step; break;
                }
                if (current < '?') { if (current != '\r' && current != '\n') System.Console.Out.WriteLine(StringTable5.Lookup(-844189790) + ((int)current)); }
                else { if (sign == 0) { if (((current - 63) & 1) == 1) sign = -1; else sign = 1; value += ((current - 63) & ~1) * step; } else { value += ((current - 63)) * step; } step = (float)(step * 64.0f); }
                position++;
            }
        }
        return value * sign;
    }
}
