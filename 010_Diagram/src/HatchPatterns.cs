/*
 * Turns a hatch brush description into a PNG image of its 8x8 pattern and caches the bytes per
 * combination of style, back color and fore color. The static constructor reads an embedded
 * resource once; that resource holds 8 bytes per hatch style. GetPatternImage first looks up the
 * cache under a lock, and on a miss renders inside a second lock after checking again. Because of
 * that second check, two threads asking for the same key end up with the same stored array.
 */
using System;
using System.IO;
using System.Collections;

/// <summary>
/// Loads bitmap patterns
/// </summary>
internal sealed class HatchPatterns
{
    private const int BLOCK_SIZE = 8;

    private static readonly byte[] patternData;

    private static readonly Hashtable cache = new Hashtable();
    private static readonly object syncRoot = new object();

    private HatchPatterns() { }

    static HatchPatterns()
    {
        using (Stream s = PlatformUtil.OpenEmbeddedResource(StringTable.GetString2(-231305705)))
        {
            patternData = new byte[(int)s.Length];
            s.Read(patternData, 0, patternData.Length);
        }
    }

    /// <summary>
    /// Retrieves the PNG image of a hatch pattern, creating and caching it on first use.
    /// </summary>
    internal static byte[] GetPatternImage(HatchBrushInfo dp)
    {
        string key = GetPatternHashKey(dp);

        byte[] result;
        lock (syncRoot)
        {
            result = (byte[])cache[key];
        }

        if (result == null)
        {
            lock (syncRoot)
            {
                result = (byte[])cache[key];
                if (result == null)
                {
                    result = CreateBrushPattern(dp);
                    cache[key] = result;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Renders the 8x8 bit pattern of the hatch style with its fore and back colors.
    /// </summary>
    private static byte[] CreateBrushPattern(HatchBrushInfo dp)
    {
        byte[] bitmapData = new byte[BLOCK_SIZE];

        // The style's enum value selects the block, e.g. style 3 copies resource bytes 24 through
        // 31.
        Array.Copy(patternData, (int)dp.GetHatchStyle() * BLOCK_SIZE, bitmapData, 0, BLOCK_SIZE);

        using (PixelImage gdi = new PixelImage(8, 8))
        {
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Bit 7 of each row byte is the leftmost pixel. Row i is drawn at y = 7 - i,
                    // so the first byte becomes the bottom row of the image.
                    ArgbColor color = (bitmapData[i] & (128 >> j)) > 0 ? dp.GetForeColor() : dp.GetBackColor();
                    gdi.SetPixelColor(j, 7 - i, color);
                }
            }

            MemoryStream ms = new MemoryStream();
            gdi.SaveAs(ms, ImageFormat2.Png);
            return DataConversionHelper.ReadAllBytes(ms);
        }
    }

    private static string GetPatternHashKey(HatchBrushInfo pat)
    {
        return string.Format(StringTable.GetString2(-231421975), pat.GetHatchStyle(), pat.GetBackColor().ToArgb(), pat.GetForeColor().ToArgb());
    }
}
