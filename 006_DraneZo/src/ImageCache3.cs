using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

/// <summary>
/// Describes images used for internal purpose, such as visible watermarks
/// </summary>
internal sealed class ImageCache3 : IDisposable
{

    /// <summary>
    /// Stores images loaded in this session
    /// </summary>
    private Dictionary<string, ImageCacheEntry> images = new Dictionary<string, ImageCacheEntry>();

    /// <summary>
    /// Constructor
    /// </summary>
    public ImageCache3(IScalarSource config)
    { }

    /// <summary>
    /// Returns an image used for adding watermarks
    /// </summary>
    /// <param name="source"></param>
    /// <param name="filterManager"></param>
    /// <returns></returns>
    public ImageCacheEntry GetImage(string source, IFontSource filterManager)
    {
        // The key is upper-cased invariantly, so sources differing only in letter case share one
        // entry. For example, "a.png" and "A.PNG" map to the same key.
        var key = source.ToUpperInvariant();
        if (images.ContainsKey(key))
        {
            return images[key];
        }

        // A null stream does not fail; the embedded base64 image is used in its place.
        var fs = filterManager.OpenStream(source);

        ImageCacheEntry pimage;
        Bitmap img = null;
        try
        {
            if (fs != null)
            {
                img = new Bitmap(fs);
                pimage = new ImageCacheEntry(source, StringDecoder2.GetString(1580723841));
            }
            else
            {
                var ms = new MemoryStream(Convert.FromBase64String(StringDecoder2.GetString(1579565842)));
                img = new Bitmap(ms);

                // Every missing source produces an entry with this fixed name, but it is still
                // cached under its own key.
                pimage = new ImageCacheEntry("wartermark", StringDecoder2.GetString(1580723841));
            }
            var info = new PageLayout4(img.Width, img.Height, img.HorizontalResolution, img.VerticalResolution,
                filterManager.GetSize());

            pimage.SetParent(info);
            pimage.GetImageCache()[ImageCacheEntry.imageTypeKey] = img;

            // Only images that loaded successfully are cached. A source that failed is retried on
            // every call, and each failure returns null.
            images.Add(key, pimage);

            return pimage;
        }
        catch (Exception)
        {
            // Exceptions may occur if image could not be opened or image is of incorrect size
            if (img != null) img.Dispose();
            if (fs != null) fs.Dispose();
            return null;
        }
    }

    /// <summary>
    /// Returns the image held by a cache entry.
    /// </summary>
    /// <param name="element"></param>
    /// <param name="documentPrivateData"></param>
    /// <returns></returns>
    public Image ToBitmap(ImageCacheEntry element, IFontSource documentPrivateData)
    {
        return element.GetCachedImage();
    }

    /// <summary>
    /// Dispose resources
    /// </summary>
    public void Dispose()
    {
        // Bitmaps held by the entries are not disposed here. After Dispose the dictionary is null,
        // so a later GetImage call throws.
        if (images != null)
        {
            images.Clear();
            images = null;
        }
    }
}
