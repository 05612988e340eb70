/*
 * Turns a HatchBrush into an 8×8 PNG image built from a static bit-pattern table. The PNG bytes
 * are cached per hatch style and colour pair. GetPatternBytes builds a key from the brush, looks
 * it up, and renders through RenderPattern on a miss. CreateBitmap decodes the cached bytes into a
 * separate Bitmap that the caller owns. The cache is shared by all callers and guarded by one
 * lock.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

#pragma warning disable CS1591, CS0169, CS8618, CS1573, CA2209, CA1050

internal sealed class HatchBrushImageCache
{
    /// <summary>
    /// Holds 8 bytes per hatch style, addressed by the HatchStyle value times 8. Each byte is one
    /// pixel row, with the highest bit as the leftmost column.
    /// </summary>
    private static readonly byte[] HatchPatterns;

    /// <summary>
    /// Maps a style-and-colours key to PNG bytes, and entries are never removed.
    /// </summary>
    private static readonly Dictionary<string, byte[]> Cache;

    private static readonly object SyncRoot;

    public static byte[] GetPatternBytes(HatchBrush hatchBrush)
    {
        string key = HatchBrushImageCache.GetCacheKey(hatchBrush);
        byte[] result;
        // Each lookup is made under the lock because the dictionary is shared.
        lock (HatchBrushImageCache.SyncRoot)
        {
            HatchBrushImageCache.Cache.TryGetValue(key, out result);
        }
        if (result == null)
        {
            lock (HatchBrushImageCache.SyncRoot)
            {
                // The key is checked again under the lock, so when two threads miss on the same
                // key, only the first renders and stores a result and the second reuses it.
                if (!HatchBrushImageCache.Cache.TryGetValue(key, out result))
                {
                    result = HatchBrushImageCache.RenderPattern(hatchBrush);
                    HatchBrushImageCache.Cache[key] = result;
                }
            }
        }
        return result;
    }

    public static Bitmap CreateBitmap(HatchBrush hatchBrush)
    {
        byte[] array = HatchBrushImageCache.GetPatternBytes(hatchBrush);
        MemoryStream memoryStream = new MemoryStream(array);
        Bitmap result;
        try
        {
            // A Bitmap read from a stream needs that stream for its whole lifetime. Copying it
            // into a new Bitmap frees it from the stream, so both the temporary bitmap and the
            // stream can be disposed.
            Bitmap bitmap = new Bitmap(memoryStream);
            result = new Bitmap(bitmap);
            bitmap.Dispose();
        }
        finally
        {
            memoryStream.Dispose();
        }
        return result;
    }

    private static byte[] RenderPattern(HatchBrush hatchBrush)
    {
        byte[] array = new byte[8];
        // The offset is style × 8, so style 3 copies table bytes 24 to 31. A style beyond the
        // table makes Array.Copy throw.
        System.Array.Copy(HatchBrushImageCache.HatchPatterns, (int)hatchBrush.HatchStyle * 8, array, 0, 8);
        Bitmap bitmap = new Bitmap(8, 8);
        byte[] result;
        try
        {
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // The mask 128 >> j tests column j, starting from the high bit. A set bit
                    // gives the foreground colour, so a row byte of 0x81 colours columns 0 and 7
                    // with the foreground.
                    Color color = ((array[i] & (128 >> j)) <= 0) ? hatchBrush.BackgroundColor : hatchBrush.ForegroundColor;
                    // Row i is drawn at y = 7 − i, so the first pattern byte becomes the bottom
                    // row.
                    bitmap.SetPixel(j, 7 - i, color);
                }
            }
            MemoryStream memoryStream = new MemoryStream();
            bitmap.Save(memoryStream, ImageFormat.Png);
            result = UtilityHelpers.ReadAllBytes(memoryStream);
        }
        finally
        {
            bitmap.Dispose();
        }
        return result;
    }

    private static string GetCacheKey(HatchBrush hatchBrush)
    {
        Color backgroundColor = hatchBrush.BackgroundColor;
        // Both ARGB values are part of the key, so brushes with the same style but different
        // colours get separate cache entries.
        string result = System.String.Format(StringDecoder2.GetString(1580666406), hatchBrush.HatchStyle, backgroundColor.ToArgb(), hatchBrush.ForegroundColor.ToArgb());
        return result;
    }
}
