/*
 * Turns a HatchBrush into an 8 by 8 PNG image of its pattern, built from an eight-byte row mask
 * per hatch style and the brush's two colours. The PNG bytes are cached by style and colours in a
 * static dictionary guarded by syncRoot, so each combination is drawn once. GetBitmap decodes the
 * cached bytes into a new Bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

internal sealed class HatchPatternSource
{
    /// <summary>
    /// Stores style data of the Hatch brush. Each line in the bitmap
    /// represents an 8 bits long bit mask, "1" for a pixel with the foreground
    /// color, "0" for a pixel with the background color.
    /// </summary>
    private static readonly byte[] patternData;

    /// <summary>
    /// HatchBrush image cache
    /// </summary>
    private static readonly Dictionary<string, byte[]> cache;

    /// <summary>
    /// Synchronization lock object
    /// </summary>
    private static readonly object syncRoot;

    public static byte[] GetPatternBytes(HatchBrush brush)
    {
        string key = GetCacheKey(brush);

        byte[] bytes = null;
        // The first lookup takes the lock only for the read; on a miss the second lookup repeats
        // it under the lock, so two threads that both missed store one array and return the same
        // one. The cached array itself is returned, so every caller shares it.
        lock (syncRoot)
        {
            cache.TryGetValue(key, out bytes);
        }

        if (bytes == null)
        {
            lock (syncRoot)
            {
                if (!cache.TryGetValue(key, out bytes))
                {
                    bytes = CreatePatternBytes(brush);
                    cache[key] = bytes;
                }
            }
        }

        return bytes;
    }

    public static System.Drawing.Bitmap GetBitmap(HatchBrush brush)
    {
        System.Drawing.Bitmap bitmap;
        using (var stream = new System.IO.MemoryStream(GetPatternBytes(brush)))
        {
            using (System.Drawing.Bitmap decoded = new System.Drawing.Bitmap(stream))
            {
                // Copying into a second Bitmap lets the result outlive the stream, which GDI+
                // would otherwise need to keep open for the bitmap's lifetime.
                bitmap = new System.Drawing.Bitmap(decoded);
            }
        }

        return bitmap;
    }

    private static byte[] CreatePatternBytes(HatchBrush brush)
    {
        byte[] rows = new byte[8];
        // Each style owns eight consecutive bytes, one per row, starting at the style value times
        // 8.
        Array.Copy(patternData, (int)brush.HatchStyle * 8, rows, 0, 8);

        using (var bitmap = new System.Drawing.Bitmap(8, 8))
        {
            for (int row = 0; row < 8; row++)
            {
                for (int column = 0; column < 8; column++)
                {
                    // The shift binds before &, so the test is rows[row] & (128 >> column) and the
                    // highest bit is column 0; a row value of 129 sets columns 0 and 7 to the
                    // foreground colour. Rows are drawn bottom up, with row 0 at y = 7.
                    System.Drawing.Color color = (rows[row] & 128 >> column) > 0 ? brush.ForegroundColor : brush.BackgroundColor;
                    bitmap.SetPixel(column, 7 - row, color);
                }
            }

            var stream = new System.IO.MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            return StreamCopier.bepz(stream);
        }
    }

    private static string GetCacheKey(HatchBrush brush)
    {
        System.Drawing.Color color;
        string format = StringTable5.Lookup(-844714128);
        object style = brush.HatchStyle;
        color = brush.BackgroundColor;
        object background = color.ToArgb();
        color = brush.ForegroundColor;
        // The key combines the style with the background and foreground ARGB values, so brushes
        // that differ only in colour get separate images.
        string key = String.Format(format, style, background, color.ToArgb());
        return key;
    }
}
