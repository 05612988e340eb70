/*
 * Maps a short buffer to a font name by its length and second character, returning an empty string
 * for anything else.
 */
using System.Text;

static class StyleNameMapper
{
    public static string GetStyleName(StringBuilder status)
    {
        if (status.Length == 1)
        {
            return FontNames.ShortName;
        }
        if (status.Length == 2)
        {
            // Only the second character is checked, so "xm" and "am" both give the medium name.
            switch (status[1])
            {
                case 'm':
                    {
                        return FontNames.MediumName;
                    }
                case 's':
                    {
                        return FontNames.SmallName;
                    }
            }
        }
        return string.Empty;
    }
}
