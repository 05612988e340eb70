/*
 * Builds text for an int from StringTable.gsek pieces, choosing a piece by the hundreds count of
 * its absolute value. Negatives below 300 get an extra leading piece, and every nonzero value ends
 * with a shared suffix. Zero returns its own piece at once.
 */
using System;
using System.Text;

internal sealed class NumberWordBuilder
{
    private static readonly StringBuilder builder = new StringBuilder();

    internal static string ConvertHundreds(int value)
    {
        if (value == 0)
        {
            return StringTable.gsek(-701320638);
        }
        else
        {
            // The static builder is reused across calls, so leftover text from the previous call
            // must be cleared first.
            builder.Length = 0;
            // For example, -250 and 250 both give 2.
            int hundreds = Math.Abs(value) / 100;
            switch (hundreds)
            {
                case 0:
                    if (value < 0){builder.Append(StringTable.gsek(-701320624));}
                    builder.Append(StringTable.gsek(-702347808));
                    break;
                case 1:
                    if (value < 0){builder.Append(StringTable.gsek(-701320672));}
                    builder.Append(StringTable.gsek(-702347785));
                    break;
                case 2:
                    if (value < 0){builder.Append(StringTable.gsek(-701320654));}
                    builder.Append(StringTable.gsek(-702115859));
                    break;
                // Covers 300 and above (450 gives 4), with no extra piece for negatives.
                default:
                    builder.Append(StringTable.gsek(-702381546));
                    break;
            }
            return builder.Append(StringTable.gsek(-701320703)).ToString();
        }
    }
}
