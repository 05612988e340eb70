/*
 * Maps 0 to BASELINE and 1 to WORD_SPACE; any other integer throws ArgumentException naming the
 * value.
 */
using System;

internal sealed class ModeConverter6
{
    public static ColorMode MapMode(int value)
    {
        switch (value)
        {
            case 0:
                return ColorMode.BASELINE;
            case 1:
                return ColorMode.WORD_SPACE;
        }
        throw new ArgumentException(StringTable5.Lookup(-844202951) + value);
    }
}
