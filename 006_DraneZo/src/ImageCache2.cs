/*
 * Writes SVG text and raster images into a cache directory and returns a path for each, reusing an
 * earlier file when the same content at the same size was already written. SVG text goes through
 * ResolveImagePath, which compares normalized text against the files recorded in svgPaths. Images
 * go through GetImagePath, which first looks up the image's internal cache id, then renders a PNG
 * and compares its bytes against the files recorded in imagePaths. Each new file is named by
 * CreateFileName from a per-kind counter, and the returned path carries the base URL when one is
 * set. The lookup tables live only in memory, so reuse works within one instance and only for
 * files it wrote itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed class ImageCache2
{
    /// <summary>
    /// Directory every cached file goes to; an empty value makes Path.Combine return the bare file
    /// name, so files land relative to the process's working directory.
    /// </summary>
    private readonly string cacheDirectoryPath;

    private readonly string baseUrl;

    /// <summary>
    /// Counter for raster files written by GetImagePath; it is incremented before use, so the first
    /// file gets 1.
    /// </summary>
    private int cacheId;

    /// <summary>
    /// Counter for SVG files, shared by the cached and uncached paths of ResolveImagePath, so the
    /// two never take the same number within one instance.
    /// </summary>
    private int sequenceIndex;

    /// <summary>
    /// When true, GetImagePath keeps each image at its own size instead of resampling it, keys it
    /// by that size, and reuses a file found by image id whatever size is requested.
    /// </summary>
    private bool preserveRasterizationResultCacheId;

    /// <summary>
    /// Applied to both sides of an SVG comparison; whatever it matches is replaced before the texts
    /// are compared.
    /// </summary>
    private readonly Regex regexCache = DraneZo.Text.RegexManager.CreateRegex(StringDecoder2.GetString(1580942757), RegexOptions.Compiled);

    /// <summary>
    /// Raster files written so far, grouped by the size they were saved at; these are the
    /// candidates for a byte-by-byte match.
    /// </summary>
    private readonly Dictionary<SizeKey, List<CacheEntry>> imagePaths = new Dictionary<SizeKey, List<CacheEntry>>();

    /// <summary>
    /// SVG files written with caching, grouped by the width and height the caller passed.
    /// </summary>
    private readonly Dictionary<SizeKey, List<CacheEntry>> svgPaths = new Dictionary<SizeKey, List<CacheEntry>>();

    /// <summary>
    /// Last entry registered for each image cache id, letting GetImagePath skip rendering on a hit.
    /// </summary>
    private readonly Dictionary<int, CacheEntry> cachedIdsMapping = new Dictionary<int, CacheEntry>();

    public ImageCache2(string cacheDirectoryPath, string baseUrl)
    {
        this.cacheDirectoryPath = cacheDirectoryPath;
        this.baseUrl = baseUrl;
        if (!string.IsNullOrEmpty(this.cacheDirectoryPath) && !Directory.Exists(this.cacheDirectoryPath))
        {
            Directory.CreateDirectory(this.cacheDirectoryPath);
        }
    }

    public bool IsEnabled()
    {
        return preserveRasterizationResultCacheId;
    }

    public void SetEnabled(bool value)
    {
        preserveRasterizationResultCacheId = value;
    }

    /// <summary>
    /// Without caching, each call writes a new file and does not record it, so later cached calls
    /// can never match it. With caching, a file already written for the same width and height with
    /// matching normalized text is returned as is; otherwise a new file is written and recorded
    /// under that size. Width and height only serve as the lookup key and do not change the written
    /// text.
    /// </summary>
    internal string ResolveImagePath(string content, bool useCaching, int width, int height)
    {
        string fileName;
        string filePath;
        if (!useCaching)
        {
            sequenceIndex++;
            CreateFileName(StringDecoder2.GetString(1580724941), sequenceIndex, out fileName, out filePath);
            WriteToCachedFile(content, filePath);
            return GetRelativeFilePath(fileName);
        }
        string existingCachedFilePath;
        if (TryGetExistingCachedFilePath(content, width, height, out existingCachedFilePath))
        {
            return existingCachedFilePath;
        }
        sequenceIndex++;
        CreateFileName(StringDecoder2.GetString(1580724941), sequenceIndex, out fileName, out filePath);
        WriteToCachedFile(content, filePath);
        return GetCachedDataFilePath(filePath, width, height, fileName);
    }

    /// <summary>
    /// Each candidate file is read back from disk, so the cost grows with the number of files
    /// recorded at that size; the first match wins.
    /// </summary>
    private bool TryGetExistingCachedFilePath(string content, int width, int height, out string path)
    {
        path = string.Empty;
        if (svgPaths.TryGetValue(new SizeKey(width, height), out var value))
        {
            // Normalized once here rather than once per candidate.
            string normalizedContent = regexCache.Replace(content, StringDecoder2.GetString(1580706464));
            foreach (CacheEntry item in value)
            {
                if (IsSameSvgContent(normalizedContent, item.ComparePath))
                {
                    path = item.FilePath;
                    return true;
                }
            }
        }
        return false;
    }

    private bool IsSameSvgContent(string normalizedContent, string filePath)
    {
        string fileContent = File.ReadAllText(filePath);
        fileContent = regexCache.Replace(fileContent, StringDecoder2.GetString(1580706464));
        // Case is ignored, so texts that differ only in letter case count as the same file.
        return normalizedContent.Equals(fileContent, StringComparison.OrdinalIgnoreCase);
    }

    private void WriteToCachedFile(string content, string cachedImageFilePath)
    {
        File.WriteAllText(cachedImageFilePath, content);
    }

    /// <summary>
    /// Stops at the first element whose name equals the string also used as the SVG file extension
    /// and parses its two size attributes. Returns false with both sizes 0 when no such element
    /// exists or either attribute is missing. Malformed XML makes XmlReader throw rather than
    /// return false.
    /// </summary>
    internal bool TryReadSvgSize(string content, out int width, out int height)
    {
        width = 0;
        height = 0;
        XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
        xmlReaderSettings.DtdProcessing = DtdProcessing.Parse;
        xmlReaderSettings.XmlResolver = null;
        using (XmlReader xmlReader = XmlReader.Create(new StringReader(content), xmlReaderSettings))
        {
            while (xmlReader.Read())
            {
                if (xmlReader.IsStartElement() && xmlReader.Name == StringDecoder2.GetString(1580724941))
                {
                    string attribute = xmlReader.GetAttribute(StringDecoder2.GetString(1580724628));
                    string attribute2 = xmlReader.GetAttribute(StringDecoder2.GetString(1580725828));
                    if (attribute == null || attribute2 == null)
                    {
                        return false;
                    }
                    width = ParseSize(attribute);
                    height = ParseSize(attribute2);
                    return true;
                }
            }
        }
        return false;
    }

    private int ParseSize(string source)
    {
        // int.Parse throws on null or on text left without digits; callers check for a missing
        // width or height attribute before calling.
        return int.Parse(DraneZo.Text.RegexManager.ReplaceMatches(source, StringDecoder2.GetString(1580942778), string.Empty, RegexOptions.Compiled));
    }

    /// <summary>
    /// Tries two lookups before writing: the image's cache id, then, after rendering a PNG at the
    /// chosen size, a byte match against files of that size. Only when both miss is a new file
    /// written and registered. The file holds the key's size, while the entry keeps the requested
    /// size unless enabled mode is on.
    /// </summary>
    internal string GetImagePath(DraneZo.XImage image, int width, int height)
    {
        int imageId;
        string path;
        if (TryGetExistingRenderedImage(image, width, height, out imageId, out path))
        {
            return path;
        }
        // Example: a 400x300 image requested at 200x150 gives a key of 200x150 normally, or
        // 400x300 when enabled, in which case GetFileContent skips resampling.
        SizeKey key = new SizeKey(IsEnabled() ? image.Width : width, IsEnabled() ? image.Height : height);
        using (MemoryStream fileContent = GetFileContent(image, key.Width, key.Height))
        {
            // The comparison moves the stream's position; WriteCachedFileData rewinds to 0 before
            // copying, so the full PNG is still written.
            if (TryGetExistingCacheFile(key, fileContent, out path))
            {
                return path;
            }
            cacheId++;
            CreateFileName(StringDecoder2.GetString(1580697593), cacheId, out var fileName, out var filePath);
            WriteCachedFileData(filePath, fileContent);
            // A file found by content match above is returned without touching cachedIdsMapping,
            // so only newly written files become reachable by id.
            return RegisterImage(filePath, width, height, fileName, imageId, key);
        }
    }

    private bool TryGetExistingRenderedImage(DraneZo.XImage image, int width, int height, out int imageId, out string path)
    {
        path = string.Empty;
        // An image without an internal object gets id -1, which the check below never accepts, so
        // such images always go on to rendering.
        imageId = image.GetInternalObject() == null ? -1 : image.GetInternalObject().GetCacheHashId();
        CacheEntry entry;
        if (cachedIdsMapping.TryGetValue(imageId, out entry) && imageId != -1)
        {
            // In enabled mode any requested size matches, because the cached file holds the image
            // at its own size.
            if (IsEnabled() || (entry.Width == width && entry.Height == height))
            {
                path = entry.FilePath;
                return true;
            }
        }
        return false;
    }

    private bool TryGetExistingCacheFile(SizeKey key, MemoryStream content, out string path)
    {
        path = string.Empty;
        if (imagePaths.TryGetValue(key, out var value))
        {
            foreach (CacheEntry item in value)
            {
                if (CheckExistingFileContent(item.ComparePath, content))
                {
                    path = item.FilePath;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The name comes from a fixed format string combining a fixed prefix, the counter and the
    /// extension; the path joins that name onto the cache directory.
    /// </summary>
    private void CreateFileName(string extension, int id, out string cachedFileName, out string cachedFilePath)
    {
        cachedFileName = string.Format(StringDecoder2.GetString(1580942413), StringDecoder2.GetString(1580711826), id, extension);
        cachedFilePath = Path.Combine(cacheDirectoryPath, cachedFileName);
    }

    /// <summary>
    /// Records the new file both under its image id and under its size key; the id entry replaces
    /// any earlier one for that id, while the size list keeps every file.
    /// </summary>
    private string RegisterImage(string filePath, int width, int height, string fileName, int imageId, SizeKey key)
    {
        string relativeFilePath = GetRelativeFilePath(fileName);
        CacheEntry item = new CacheEntry
        {
            FilePath = relativeFilePath,
            ComparePath = filePath,
            Width = IsEnabled() ? key.Width : width,
            Height = IsEnabled() ? key.Height : height
        };
        cachedIdsMapping[imageId] = item;
        if (!imagePaths.ContainsKey(key))
        {
            imagePaths[key] = new List<CacheEntry>();
        }
        imagePaths[key].Add(item);
        return relativeFilePath;
    }

    /// <summary>
    /// Records a new SVG file under the caller's width and height and returns its public path; each
    /// size's list keeps every file added, one per distinct text.
    /// </summary>
    private string GetCachedDataFilePath(string filePath, int width, int height, string fileName)
    {
        string relativeFilePath = GetRelativeFilePath(fileName);
        CacheEntry item = new CacheEntry
        {
            FilePath = relativeFilePath,
            ComparePath = filePath,
            Width = width,
            Height = height
        };
        SizeKey key = new SizeKey(width, height);
        if (!svgPaths.ContainsKey(key))
        {
            svgPaths[key] = new List<CacheEntry>();
        }
        svgPaths[key].Add(item);
        return relativeFilePath;
    }

    /// <summary>
    /// With an empty base URL the bare file name is returned; otherwise the base URL, a fixed
    /// separator string and the name are joined.
    /// </summary>
    private string GetRelativeFilePath(string fileName)
    {
        if (string.IsNullOrEmpty(baseUrl))
        {
            return fileName;
        }
        return baseUrl + StringDecoder2.GetString(1580711127) + fileName;
    }

    private void WriteCachedFileData(string cachedImageFilePath, MemoryStream cachedFileContent)
    {
        // Rewound first, since rendering or an earlier comparison can leave the stream at its end.
        cachedFileContent.Position = 0L;
        // FileMode.Create overwrites any existing file with the same name.
        FileStream fileStream = new FileStream(cachedImageFilePath, FileMode.Create, FileAccess.Write);
        try
        {
            cachedFileContent.CopyTo(fileStream);
        }
        finally
        {
            ((IDisposable)fileStream).Dispose();
        }
    }

    /// <summary>
    /// Lengths are compared first, so the loop only runs on equal-length data, where both reads
    /// return -1 together at the end and the loop exits with a match.
    /// </summary>
    private bool CheckExistingFileContent(string filePath, MemoryStream content)
    {
        using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        {
            content.Position = 0L;
            if (fileStream.Length != content.Length)
            {
                return false;
            }
            int fileByte;
            do
            {
                fileByte = fileStream.ReadByte();
                int contentByte = content.ReadByte();
                if (fileByte != contentByte)
                {
                    return false;
                }
            }
            while (fileByte != -1);
        }
        return true;
    }

    /// <summary>
    /// Round-trips the image through PNG to get a Bitmap, resamples it to width by height unless
    /// enabled, and saves the result as PNG into a new stream that the caller owns and must
    /// dispose. The returned stream is left positioned at its end.
    /// </summary>
    private MemoryStream GetFileContent(DraneZo.XImage image, int width, int height)
    {
        Bitmap bitmap2;
        MemoryStream result = new MemoryStream();
        using (MemoryStream memoryStream = new MemoryStream())
        {
            image.Save(memoryStream, ImageFormat.Png);
            using (Bitmap bitmap = (Bitmap)System.Drawing.Image.FromStream(memoryStream))
            {
                if (IsEnabled())
                {
                    bitmap2 = bitmap;
                }
                else
                {
                    bitmap2 = new Bitmap(bitmap, width, height);
                }
                try
                {
                    bitmap2.Save(result, ImageFormat.Png);
                }
                finally
                {
                    // Only a resampled copy is disposed here; the original bitmap belongs to its
                    // using block, so it is not disposed twice.
                    if (bitmap2 != bitmap)
                    {
                        bitmap2.Dispose();
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Value key for the size dictionaries; two keys are equal exactly when both width and height
    /// match.
    /// </summary>
    private struct SizeKey : IEquatable<SizeKey>
    {
        public readonly int Width;

        public readonly int Height;

        public SizeKey(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public bool Equals(SizeKey other)
        {
            if (Width != other.Width)
            {
                return false;
            }
            return Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is SizeKey))
            {
                return false;
            }
            return Equals((SizeKey)obj);
        }

        public override int GetHashCode()
        {
            // Example: 10 by 20 gives (391 + 10) * 23 + 20 = 9243, since an int's hash code is its
            // own value.
            return (391 + Width.GetHashCode()) * 23 + Height.GetHashCode();
        }
    }

    /// <summary>
    /// FilePath is the path handed back to callers, possibly prefixed with the base URL;
    /// ComparePath is the full disk path read back for content matches.
    /// </summary>
    private sealed class CacheEntry
    {
        public int Width;

        public int Height;

        public string FilePath;

        public string ComparePath;
    }
}
