/*
 * Holds a colour as three float channels plus a transparency flag, built either directly from
 * three floats or by parsing a string whose leading prefix picks the parsing path. Hex-digit
 * strings are scaled into the 0 to 1 range, comma-separated strings keep their parsed numbers as
 * given, and one keyword form sets the transparency flag. Two parallel static tables pair each
 * name in ColorNames with the RGB triple at the same index in ColorValues. LookupRgb and
 * HasColorName search a name array passed in by the caller to use that pairing. Parse errors
 * inside the string branches are caught and leave the channels at zero rather than throwing.
 */
using System;

internal sealed class HtmlColor
{
    /// <summary>
    /// The hex paths store 0 to 1 here, while the comma path stores the parsed number unscaled, so
    /// the range depends on which constructor path ran.
    /// </summary>
    public float Red;
    /// <summary>
    /// The entry at index i pairs with ColorValues[i], so the two tables must stay in the same
    /// order and length, because LookupRgb turns a match position directly into an index into
    /// ColorValues.
    /// </summary>
    public static readonly string[] ColorNames = new string[]
    {
        StringTable5.Lookup(-844699874), StringTable5.Lookup(-844699858), StringTable5.Lookup(-844699845), StringTable5.Lookup(-844699712), StringTable5.Lookup(-844699681),
        StringTable5.Lookup(-844699677), StringTable5.Lookup(-844699657), StringTable5.Lookup(-844728220), StringTable5.Lookup(-844699654), StringTable5.Lookup(-844728216),
        StringTable5.Lookup(-844699755), StringTable5.Lookup(-844699740), StringTable5.Lookup(-844699736), StringTable5.Lookup(-844699720), StringTable5.Lookup(-844701624),
        StringTable5.Lookup(-844701593), StringTable5.Lookup(-844701577), StringTable5.Lookup(-844701573), StringTable5.Lookup(-844701674), StringTable5.Lookup(-844701657),
        StringTable5.Lookup(-844701655), StringTable5.Lookup(-844701634), StringTable5.Lookup(-844701489), StringTable5.Lookup(-844701488), StringTable5.Lookup(-844701460),
        StringTable5.Lookup(-844701443), StringTable5.Lookup(-844701555), StringTable5.Lookup(-844701538), StringTable5.Lookup(-844701522), StringTable5.Lookup(-844701508),
        StringTable5.Lookup(-844701353), StringTable5.Lookup(-844701338), StringTable5.Lookup(-844701323), StringTable5.Lookup(-844701433), StringTable5.Lookup(-844701418),
        StringTable5.Lookup(-844701405), StringTable5.Lookup(-844701377), StringTable5.Lookup(-844701237), StringTable5.Lookup(-844701209), StringTable5.Lookup(-844701197),
        StringTable5.Lookup(-844701310), StringTable5.Lookup(-844701293), StringTable5.Lookup(-844701279), StringTable5.Lookup(-844701261), StringTable5.Lookup(-844701115),
        StringTable5.Lookup(-844701100), StringTable5.Lookup(-844701084), StringTable5.Lookup(-844701070), StringTable5.Lookup(-844701184), StringTable5.Lookup(-844701166),
        StringTable5.Lookup(-844701150), StringTable5.Lookup(-844701134), StringTable5.Lookup(-844700992), StringTable5.Lookup(-844700964), StringTable5.Lookup(-844700951),
        StringTable5.Lookup(-844701052), StringTable5.Lookup(-844701025), StringTable5.Lookup(-844701014), StringTable5.Lookup(-844701000), StringTable5.Lookup(-844700851),
        StringTable5.Lookup(-844700835), StringTable5.Lookup(-844700831), StringTable5.Lookup(-844700813), StringTable5.Lookup(-844700922), StringTable5.Lookup(-844700897),
        StringTable5.Lookup(-844700882), StringTable5.Lookup(-844700869), StringTable5.Lookup(-844700728), StringTable5.Lookup(-844700701), StringTable5.Lookup(-844700675),
        StringTable5.Lookup(-844700779), StringTable5.Lookup(-844700753), StringTable5.Lookup(-844700743), StringTable5.Lookup(-844698538), StringTable5.Lookup(-844698522),
        StringTable5.Lookup(-844698506), StringTable5.Lookup(-844698617), StringTable5.Lookup(-844698603), StringTable5.Lookup(-844698598), StringTable5.Lookup(-844698580),
        StringTable5.Lookup(-844698576), StringTable5.Lookup(-844698432), StringTable5.Lookup(-844698413), StringTable5.Lookup(-844698397), StringTable5.Lookup(-844698378),
        StringTable5.Lookup(-844698494), StringTable5.Lookup(-844698478), StringTable5.Lookup(-844698450), StringTable5.Lookup(-844698438), StringTable5.Lookup(-844698295),
        StringTable5.Lookup(-844698279), StringTable5.Lookup(-844698258), StringTable5.Lookup(-844698253), StringTable5.Lookup(-844698248), StringTable5.Lookup(-844698345),
        StringTable5.Lookup(-844728285), StringTable5.Lookup(-844698342), StringTable5.Lookup(-844698326), StringTable5.Lookup(-844698310), StringTable5.Lookup(-844698168),
        StringTable5.Lookup(-844698149), StringTable5.Lookup(-844698134), StringTable5.Lookup(-844698113), StringTable5.Lookup(-844727067), StringTable5.Lookup(-844698225),
        StringTable5.Lookup(-844698220), StringTable5.Lookup(-844698216), StringTable5.Lookup(-844698186), StringTable5.Lookup(-844698041), StringTable5.Lookup(-844698039),
        StringTable5.Lookup(-844698023), StringTable5.Lookup(-844698004), StringTable5.Lookup(-844698000), StringTable5.Lookup(-844698108), StringTable5.Lookup(-844698091),
        StringTable5.Lookup(-844698079), StringTable5.Lookup(-844698063), StringTable5.Lookup(-844697906), StringTable5.Lookup(-844697890), StringTable5.Lookup(-844697875),
        StringTable5.Lookup(-844697859), StringTable5.Lookup(-844697966), StringTable5.Lookup(-844697950), StringTable5.Lookup(-844697935), StringTable5.Lookup(-844697791),
        StringTable5.Lookup(-844697776), StringTable5.Lookup(-844697759), StringTable5.Lookup(-844697742), StringTable5.Lookup(-844697851), StringTable5.Lookup(-844697848),
        StringTable5.Lookup(-844697830), StringTable5.Lookup(-844697814), StringTable5.Lookup(-844697798), StringTable5.Lookup(-844697654), StringTable5.Lookup(-844697633),
        StringTable5.Lookup(-844697619), StringTable5.Lookup(-844697603), StringTable5.Lookup(-844697725), StringTable5.Lookup(-844697720), StringTable5.Lookup(-844697702),
        StringTable5.Lookup(-844697683), StringTable5.Lookup(-844697667), StringTable5.Lookup(-844699584), StringTable5.Lookup(-844728260), StringTable5.Lookup(-844699564),
        StringTable5.Lookup(-844728279), StringTable5.Lookup(-844699549)
    };
    /// <summary>
    /// Used as a flag: the constructors only ever store 0 or 1, and 1 is set only by the keyword
    /// match in the string constructor.
    /// </summary>
    public float IsTransparent;
    /// <summary>
    /// Blue and Green follow the same range rules as Red.
    /// </summary>
    public float Blue;
    public float Green;
    /// <summary>
    /// Each inner array is one red, green, blue triple in 0 to 255, and some triples repeat, so
    /// distinct names can share a value. readonly fixes only the outer reference, so a caller that
    /// writes into an array returned by LookupRgb changes the table for every later lookup.
    /// </summary>
    public static readonly int[][] ColorValues = new int[][]
    {
        new int[] { 240, 248, 255 },
        new int[] { 250, 235, 215 },
        new int[] { 0, 255, 255 },
        new int[] { 127, 255, 212 },
        new int[] { 240, 255, 255 },
        new int[] { 245, 245, 220 },
        new int[] { 255, 228, 196 },
        new int[] { 0, 0, 0 },
        new int[] { 255, 235, 205 },
        new int[] { 0, 0, 255 },
        new int[] { 138, 43, 226 },
        new int[] { 165, 42, 42 },
        new int[] { 222, 184, 135 },
        new int[] { 95, 158, 160 },
        new int[] { 127, 255, 0 },
        new int[] { 210, 105, 30 },
        new int[] { 255, 127, 80 },
        new int[] { 100, 149, 237 },
        new int[] { 255, 248, 220 },
        new int[] { 220, 20, 60 },
        new int[] { 0, 255, 255 },
        new int[] { 0, 0, 139 },
        new int[] { 0, 139, 139 },
        new int[] { 184, 134, 11 },
        new int[] { 169, 169, 169 },
        new int[] { 0, 100, 0 },
        new int[] { 169, 169, 169 },
        new int[] { 189, 183, 107 },
        new int[] { 139, 0, 139 },
        new int[] { 85, 107, 47 },
        new int[] { 255, 140, 0 },
        new int[] { 153, 50, 204 },
        new int[] { 139, 0, 0 },
        new int[] { 233, 150, 122 },
        new int[] { 143, 188, 143 },
        new int[] { 72, 61, 139 },
        new int[] { 47, 79, 79 },
        new int[] { 47, 79, 79 },
        new int[] { 0, 206, 209 },
        new int[] { 148, 0, 211 },
        new int[] { 255, 20, 147 },
        new int[] { 0, 191, 255 },
        new int[] { 105, 105, 105 },
        new int[] { 105, 105, 105 },
        new int[] { 30, 144, 255 },
        new int[] { 178, 34, 34 },
        new int[] { 255, 250, 240 },
        new int[] { 34, 139, 34 },
        new int[] { 255, 0, 255 },
        new int[] { 220, 220, 220 },
        new int[] { 255, 182, 193 },
        new int[] { 255, 160, 122 },
        new int[] { 32, 178, 170 },
        new int[] { 135, 206, 250 },
        new int[] { 119, 136, 153 },
        new int[] { 119, 136, 153 },
        new int[] { 176, 196, 222 },
        new int[] { 255, 255, 224 },
        new int[] { 0, 255, 0 },
        new int[] { 50, 205, 50 },
        new int[] { 250, 240, 230 },
        new int[] { 255, 0, 255 },
        new int[] { 128, 0, 0 },
        new int[] { 102, 205, 170 },
        new int[] { 0, 0, 205 },
        new int[] { 186, 85, 211 },
        new int[] { 147, 112, 219 },
        new int[] { 60, 179, 113 },
        new int[] { 123, 104, 238 },
        new int[] { 0, 250, 154 },
        new int[] { 72, 209, 204 },
        new int[] { 199, 21, 133 },
        new int[] { 25, 25, 112 },
        new int[] { 245, 255, 250 },
        new int[] { 255, 228, 225 },
        new int[] { 255, 228, 181 },
        new int[] { 255, 222, 173 },
        new int[] { 0, 0, 128 },
        new int[] { 253, 245, 230 },
        new int[] { 128, 128, 0 },
        new int[] { 107, 142, 35 },
        new int[] { 255, 165, 0 },
        new int[] { 255, 69, 0 },
        new int[] { 218, 112, 214 },
        new int[] { 238, 232, 170 },
        new int[] { 152, 251, 152 },
        new int[] { 175, 238, 238 },
        new int[] { 219, 112, 147 },
        new int[] { 255, 239, 213 },
        new int[] { 255, 218, 185 },
        new int[] { 205, 133, 63 },
        new int[] { 255, 192, 203 },
        new int[] { 221, 160, 221 },
        new int[] { 176, 224, 230 },
        new int[] { 128, 0, 128 },
        new int[] { 255, 0, 0 },
        new int[] { 188, 143, 143 },
        new int[] { 65, 105, 225 },
        new int[] { 139, 69, 19 },
        new int[] { 250, 128, 114 },
        new int[] { 248, 248, 255 },
        new int[] { 255, 215, 0 },
        new int[] { 218, 165, 32 },
        new int[] { 128, 128, 128 },
        new int[] { 128, 128, 128 },
        new int[] { 0, 128, 0 },
        new int[] { 173, 255, 47 },
        new int[] { 240, 255, 240 },
        new int[] { 255, 105, 180 },
        new int[] { 205, 92, 92 },
        new int[] { 75, 0, 130 },
        new int[] { 255, 255, 240 },
        new int[] { 240, 230, 140 },
        new int[] { 230, 230, 250 },
        new int[] { 255, 240, 245 },
        new int[] { 124, 252, 0 },
        new int[] { 255, 250, 205 },
        new int[] { 173, 216, 230 },
        new int[] { 240, 128, 128 },
        new int[] { 224, 255, 255 },
        new int[] { 250, 250, 210 },
        new int[] { 211, 211, 211 },
        new int[] { 144, 238, 144 },
        new int[] { 211, 211, 211 },
        new int[] { 244, 164, 96 },
        new int[] { 46, 139, 87 },
        new int[] { 255, 245, 238 },
        new int[] { 160, 82, 45 },
        new int[] { 192, 192, 192 },
        new int[] { 135, 206, 235 },
        new int[] { 106, 90, 205 },
        new int[] { 112, 128, 144 },
        new int[] { 112, 128, 144 },
        new int[] { 255, 250, 250 },
        new int[] { 0, 255, 127 },
        new int[] { 70, 130, 180 },
        new int[] { 210, 180, 140 },
        new int[] { 0, 128, 128 },
        new int[] { 216, 191, 216 },
        new int[] { 255, 99, 71 },
        new int[] { 64, 224, 208 },
        new int[] { 238, 130, 238 },
        new int[] { 245, 222, 179 },
        new int[] { 255, 255, 255 },
        new int[] { 245, 245, 245 },
        new int[] { 255, 255, 0 },
        new int[] { 154, 205, 50 }
    };

    /// <summary>
    /// Picks a parsing path from the prefix found at index 0, testing the prefixes in order so only
    /// the first match is used. The argument must not be null, since IndexOf is called on it before
    /// any guard. Float fields start at zero, so a string that matches no branch, or that reaches
    /// the comma branch with a marker missing, yields black with transparency 0.
    /// </summary>
    public HtmlColor(string color)
    {
        this.IsTransparent = 0f;
        if (color.IndexOf(StringTable5.Lookup(-844751025)) == 0)
        {
            try
            {
                // Length 4 means one hex digit per channel after the first character. Each digit
                // from 0 to 15 is divided by 15, so digit a (10) gives 10/15 ≈ 0.667 and f gives
                // 1.0.
                if (color.Length == 4)
                {
                    this.Red = System.Convert.ToInt32(color.Substring(1, 1), 16) / (float)System.Convert.ToDecimal(15);
                    this.Green = System.Convert.ToInt32(color.Substring(2, 1), 16) / (float)System.Convert.ToDecimal(15);
                    this.Blue = System.Convert.ToInt32(color.Substring(3, 1), 16) / (float)System.Convert.ToDecimal(15);
                }
                else
                {
                    // Length 7 means two hex digits per channel, at indexes 1, 3 and 5, each pair
                    // divided by 255. For example, the pair 80 is 128 and becomes 128/255 ≈ 0.502.
                    bool flag = color.Length == 7;
                    if (flag)
                    {
                        this.Red = System.Convert.ToInt32(color.Substring(1, 2), 16) / (float)System.Convert.ToDecimal(255);
                        this.Green = System.Convert.ToInt32(color.Substring(3, 2), 16) / (float)System.Convert.ToDecimal(255);
                        this.Blue = System.Convert.ToInt32(color.Substring(5, 2), 16) / (float)System.Convert.ToDecimal(255);
                    }
                    else
                    {
                        // Any other length is not parsed and is treated as black.
                        this.Red = 0f;
                        this.Green = 0f;
                        this.Blue = 0f;
                    }
                }
            }
            catch (Exception)
            {
                // Convert.ToInt32 with base 16 throws FormatException on a non-hex character, and
                // this catch turns that into black instead of letting the constructor fail.
                this.Red = 0f;
                this.Green = 0f;
                this.Blue = 0f;
            }
        }
        else
        {
            // Comma form: the prefix must start the string, and two further markers must both
            // appear somewhere in it before any parsing is attempted.
            int num = color.IndexOf(StringTable5.Lookup(-844699998));
            bool flag2 = num == 0;
            if (flag2)
            {
                int num2 = color.IndexOf(StringTable5.Lookup(-844758401));
                int num3 = color.IndexOf(StringTable5.Lookup(-844758521));
                bool flag3 = num2 != -1 && num3 != -1;
                if (flag3)
                {
                    // Replace removes every occurrence of the prefix and of the second marker
                    // only, so each comma-separated piece keeps any other text around its number.
                    // Convert.ToDecimal accepts leading and trailing whitespace.
                    color = color.Replace(StringTable5.Lookup(-844699998), string.Empty).Replace(StringTable5.Lookup(-844758521), string.Empty);
                    string[] array = color.Split(new char[]
                    {
                        ','
                    });
                    try
                    {
                        // Values are stored as parsed with no division, so a component of 255
                        // stays 255 rather than becoming 1.0 as in the hex paths. Parsing follows
                        // the current culture's number format, and pieces beyond the third are
                        // ignored. Fewer than three pieces throws IndexOutOfRangeException, which
                        // the catch below maps to black.
                        this.Red = (float)System.Convert.ToDecimal(array[0]);
                        this.Green = (float)System.Convert.ToDecimal(array[1]);
                        this.Blue = (float)System.Convert.ToDecimal(array[2]);
                    }
                    catch (Exception)
                    {
                        this.Red = 0f;
                        this.Green = 0f;
                        this.Blue = 0f;
                    }
                }
            }
            else
            {
                // Keyword form: the whole string is lower-cased and compared to a single keyword.
                // Only an exact match sets the transparency flag, and anything else with this
                // prefix becomes opaque black.
                bool flag4 = color.IndexOf(StringTable5.Lookup(-844703277)) == 0;
                if (flag4)
                {
                    bool flag5 = color.ToLower().Equals(StringTable5.Lookup(-844728144));
                    if (flag5)
                    {
                        this.Red = 0f;
                        this.Green = 0f;
                        this.Blue = 0f;
                        this.IsTransparent = 1f;
                    }
                    else
                    {
                        this.Red = 0f;
                        this.Green = 0f;
                        this.Blue = 0f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the channels exactly as given, with no range checks or scaling, and marks the colour
    /// opaque.
    /// </summary>
    public HtmlColor(float red, float green, float blue)
    {
        this.IsTransparent = 0f;
        this.Red = red;
        this.Green = green;
        this.Blue = blue;
    }

    /// <summary>
    /// Returns the flag as a float: 1 after a keyword match and 0 otherwise.
    /// </summary>
    public float GetTransparent()
    {
        return this.IsTransparent;
    }

    /// <summary>
    /// These getters return the fields unchanged, so their range follows the path that built the
    /// instance.
    /// </summary>
    public float GetBlue()
    {
        return this.Blue;
    }

    public float GetGreen()
    {
        return this.Green;
    }

    public float GetRed()
    {
        return this.Red;
    }

    /// <summary>
    /// Walks colorComponents until the first entry equal to value, using a case-sensitive ordinal
    /// ==, and uses that position as the index into ColorValues. The result is meaningful only when
    /// colorComponents is ordered like ColorNames, and with duplicate names the first match wins.
    /// If nothing matches, the index ends at colorComponents.Length. HasColorName runs the same
    /// comparison and can tell beforehand whether a match exists.
    /// </summary>
    public static int[] LookupRgb(string[] colorComponents, string value)
    {
        int num = 0;
        foreach (string str in colorComponents)
        {
            bool flag = str == value;
            if (flag)
            {
                break;
            }
            // Incrementing after the equality test means a break leaves num at the matching
            // position. For example, a match on the third entry breaks with num 2 and returns
            // ColorValues[2], the triple 0, 255, 255.
            num++;
        }
        return HtmlColor.ColorValues[num];
    }

    /// <summary>
    /// Runs the same linear, case-sensitive scan as LookupRgb but only reports whether any entry
    /// matches, so an empty array gives false. String == does not throw on null entries, and a null
    /// entry matches only a null value.
    /// </summary>
    public static bool HasColorName(string[] colorComponents, string value)
    {
        foreach (string str in colorComponents)
        {
            bool flag = str == value;
            if (flag)
            {
                return true;
            }
        }
        return false;
    }
}
