/*
 * Builds 8 by 8 PNG images for hatch fills and caches their bytes in a static dictionary keyed by
 * style and both colours, with one lock guarding the dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class GlyphBitmapCache
{
    private static readonly byte[] hatchPatterns;

    private static readonly Dictionary<string, byte[]> cache;

    private static readonly object syncRoot;

    public static byte[] GetBitmap(HatchFill fill)
    {
        string key = BuildKey(fill);
        byte[] value = null;
        lock (syncRoot)
        {
            cache.TryGetValue(key, out value);
        }
        // On a miss the lookup is repeated under the lock before creating, so two threads that
        // miss together still store a single bitmap for the key.
        if (value == null)
        {
            lock (syncRoot)
            {
                if (!cache.TryGetValue(key, out value))
                {
                    value = CreateBitmap(fill);
                    cache[key] = value;
                }
            }
        }
        return value;
    }

    private static byte[] CreateBitmap(HatchFill fill)
    {
        byte[] rows = new byte[8];
        // Each style owns eight consecutive bytes, one per row; style 2, for instance, reads bytes
        // 16 to 23.
        Array.Copy(hatchPatterns, (int)fill.GetStyle() * 8, rows, 0, 8);
        using (ManagedImage image = new ManagedImage(8, 8))
        {
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Bit 7 of a row byte maps to column 0. A set bit takes the background colour
                    // and a clear bit the foreground. Row i is drawn at y = 7 − i, so the first
                    // byte becomes the bottom row.
                    image.SetPixel(j, 7 - i, (((rows[i] & (128 >> j)) > 0) ? fill.GetBackground() : fill.GetForeground()));
                }
            }
            MemoryStream memoryStream = new MemoryStream();
            image.Save7(memoryStream, ImageKind2.Png);
            return UtilityHelpers.ReadAllBytes(memoryStream);
        }
    }

    private static string BuildKey(HatchFill fill)
    {
        // The values are joined with a separator, so different style and colour
        // combinations produce different keys.
        return string.Format("{0}|{1}|{2}", fill.GetStyle(), fill.GetForeground().ToArgbInt(), fill.GetBackground().ToArgbInt());
    }
}
