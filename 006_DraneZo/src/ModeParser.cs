/*
 * Maps a two- or three-character builder to a dzr mode string using the characters after the
 * first, which is never examined. Anything unrecognized gives an empty string.
 */
using System.Text;

internal static class ModeParser
{
    public static string ParseMode(StringBuilder a)
    {
        if (a.Length == 2)
        {
            switch (a[1])
            {
                case 'I':
                    return dzr.blip;

                case 'T':
                    return dzr.bljp;

                case 'X':
                    return dzr.blic;
            }
        }
        else if (a.Length == 3 && a[2] == 'C' && a[1] == 'M')
        {
            return dzr.bliu;
        }

        return string.Empty;
    }
}
