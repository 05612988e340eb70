/*
 * Converts colours to gray: ToGrayscale passes a colour's Data channels through an unweighted
 * Average, and ToGrayscaleHex applies fixed channel weights to a six-digit hex string.
 */
using System;

internal static class ColorUtilities
{
    internal static DraneZo.Color ToGrayscale(DraneZo.Color srcCol)
    {
        DraneZo.Color result;
        {
            result = DraneZo.Color.FromGray(Average(srcCol.Data));
        }
        return result;
    }

    internal static double Average(double[] srcTab)
    {
        {
            // Null or empty input yields 0.0 rather than dividing by zero; otherwise {0.2, 0.4,
            // 0.6} sums to 1.2 and returns 0.4.
            if (srcTab == null || srcTab.Length == 0)
            {
                return 0.0;
            }
            if (srcTab.Length == 1)
            {
                return srcTab[0];
            }
            double srcVal = 0.0;
            foreach (double iterator in srcTab)
            {
                srcVal += iterator;
            }
            return srcVal / srcTab.Length;
        }
    }

    /// <summary>
    /// Convert  HEX Colour to Gray colour 
    /// </summary>
    /// <param name="imageColorHex"></param>
    /// <returns></returns>
    public static string ToGrayscaleHex(string imageColorHex)
    {
        // Any other length, such as a seven-character string with a leading '#', is returned
        // unchanged.
        if (imageColorHex.Length != 6)
        {
            return imageColorHex;
        }
        int r = Convert.ToInt32(imageColorHex.Substring(0, 2), 16);  //(range 0-255)
        int g = Convert.ToInt32(imageColorHex.Substring(2, 2), 16);
        int b = Convert.ToInt32(imageColorHex.Substring(4, 2), 16);
        // For "FF0000", r=255 gives 0.299*255=76.245, which the cast truncates to 76.
        int gScale = (int)(0.299 * r + 0.587 * g + 0.114 * b);
        if (gScale > 255)
            gScale = 255;

        return gScale.ToString(StringDecoder2.GetString(1580466581));
    }
}
