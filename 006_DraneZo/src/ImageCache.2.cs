/*
 * Loads bitmaps once per path and caches them under the path's upper-invariant form, so paths
 * differing only in case share one entry. Streams come from the projection; when it returns none,
 * a built-in fallback image is loaded instead and cached under the requested path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class ImageCache : IDisposable
{
    private Dictionary<string, ImageCacheEntry> images = new Dictionary<string, ImageCacheEntry>();

    public ImageCache(IScalable scalable)
    {
    }

    public ImageCacheEntry LoadImage(string path, ProjectionSpec projection)
    {
        string text = path.ToUpperInvariant();
        if (images.ContainsKey(text))
        {
            return images[text];
        }
        Stream stream = projection.OpenStream(path);
        ImageCacheEntry entry;
        try
        {
            Bitmap bitmap;
            if (stream == null)
            {
                // The fallback bitmap is decoded from a base64 string-table entry, and its entry
                // gets its own name rather than the requested path.
                byte[] array = Convert.FromBase64String(StringTable5.Lookup(-843595987));
                MemoryStream stream2 = new MemoryStream(array);
                bitmap = new Bitmap(stream2);
                entry = new ImageCacheEntry(StringTable5.Lookup(-843595894), StringTable5.Lookup(-844738572));
            }
            else
            {
                // The stream is left open because a Bitmap built from a stream needs that stream
                // for the bitmap's lifetime.
                bitmap = new Bitmap(stream);
                entry = new ImageCacheEntry(path, StringTable5.Lookup(-844738572));
            }
            // The owner records the pixel size, both resolutions and the projection's resolution
            // unit.
            CacheOwner owner = new CacheOwner(bitmap.Width, bitmap.Height, bitmap.HorizontalResolution, bitmap.VerticalResolution, projection.GetResolutionUnit());
            entry.SetOwner(owner);
            entry.GetImages()[ImageCacheEntry.ImageTypeName] = bitmap;
            images.Add(text, entry);
        }
        catch (Exception)
        {
            // Any failure disposes the opened stream and returns null without caching anything, so
            // a later call retries the load.
            if (stream != null)
            {
                stream.Dispose();
            }
            entry = null;
        }
        return entry;
    }

    public Image GetImage(ImageCacheEntry entry, ProjectionSpec projection)
    {
        return entry.GetImage();
    }

    public void Dispose()
    {
        if (images != null)
        {
            images.Clear();
            images = null;
        }
    }
}
