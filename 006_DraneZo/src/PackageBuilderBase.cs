/*
 * Turns images, binary blobs, keyed byte data and font char maps into package resources,
 * deduplicating each kind and naming files under the base path. Images are cached per Stream
 * object, blobs and keyed blobs per hash of their bytes, and char maps per name derived from font
 * settings. Given and generated names are reserved in one used-names list, so image and blob files
 * do not collide. The protected maps remember the source behind each new resource for subclasses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal abstract class PackageBuilderBase
{
    /// <summary>
    /// Post-incremented in GetUniqueName, so the first unique name is formatted with 0.
    /// </summary>
    private int uniqueNameCounter;
    /// <summary>
    /// Pre-incremented by NextResourceId, so the first generated id is 1 and no id is reused, even
    /// when a candidate built from it is rejected.
    /// </summary>
    private int resourceCounter;
    private readonly string basePath;
    /// <summary>
    /// Scratch buffer reset at the start of each CleanString call, so two calls on one instance
    /// must not overlap.
    /// </summary>
    private readonly StringBuilder cleanBuilder = new StringBuilder();
    /// <summary>
    /// Keyed by Stream instance, so identical bytes from two different streams yield two resources.
    /// </summary>
    private readonly IDictionary<Stream, FontResource2> streamResources = new Dictionary<Stream, FontResource2>();
    /// <summary>
    /// Keyed by the hash code of the Guid that GuidConverter builds from the blob's bytes.
    /// </summary>
    private readonly IDictionary<int, NamedBlob2> blobsByHash = new Dictionary<int, NamedBlob2>();
    private readonly IDictionary<int, KeyedBlob> keyedBlobsByHash = new Dictionary<int, KeyedBlob>();
    private readonly NameTable9<CharMapBuilder> charMaps = new NameTable9<CharMapBuilder>();
    private readonly IDictionary<StreamSourceBase, string> sessionFileNames = new Dictionary<StreamSourceBase, string>();
    private readonly IDictionary<string, string> uniqueNames = new Dictionary<string, string>();
    private RecordMetadata options = new RecordMetadata();
    private List<NamedBinding7> entries = new List<NamedBinding7>();
    /// <summary>
    /// Holds lower-cased caller-given short names and generated candidate names exactly as
    /// formatted.
    /// </summary>
    private readonly IList<string> usedFileNames = new List<string>();
    /// <summary>
    /// The four source maps record the origin of each resource when it is first created; entries
    /// are added only when absent.
    /// </summary>
    protected readonly IDictionary<FontResource2, ResourceFile> streamSources = new Dictionary<FontResource2, ResourceFile>();
    protected readonly IDictionary<NamedBlob2, BinaryLoader> blobSources = new Dictionary<NamedBlob2, BinaryLoader>();
    protected readonly IDictionary<KeyedBlob, ResourceDocument> sourceMap = new Dictionary<KeyedBlob, ResourceDocument>();
    protected readonly IDictionary<CharMapBuilder, EmbeddedFontSource2> entrySourceMap = new Dictionary<CharMapBuilder, EmbeddedFontSource2>();

    protected PackageBuilderBase(string basePath)
    {
        this.basePath = basePath;
    }

    internal virtual string ComputeGuidName(ItemSettings settings, string fileName)
    {
        string result = GetGuidFileName(settings, fileName);
        return result;
    }

    /// <summary>
    /// A cache hit returns the earlier resource without touching the stream. A miss reads the whole
    /// stream from the start, normalizes the bytes, names and builds the resource, records it and
    /// then disposes the stream.
    /// </summary>
    internal virtual FontResource2 ResolveStreamModule(ResourceFile source, string fileName)
    {
        byte[] data;
        FontResource2 resource, result;
        string storedFileName, shortFileName;
        bool found = streamResources.TryGetValue(source.GetStream(), out resource);
        if (found)
        {
            result = resource;
        }
        else
        {
            data = new byte[source.GetStream().Length];
            source.GetStream().Seek(0L, SeekOrigin.Begin);
            int total = 0, count;
            // Read may return fewer bytes than asked for, so it is repeated until the buffer is
            // full or the stream reports its end with 0.
            while (total < data.Length && (count = source.GetStream().Read(data, total, data.Length - total)) > 0)
            {
                total += count;
            }
            data = NormalizeImageBytes(data);
            storedFileName = null;
            shortFileName = Path.GetFileName(fileName);
            // Path.GetFileName returns null for null, and the && stops before IsFileNameRegistered
            // calls ToLowerInvariant. That call also reserves the name, so a second image given
            // the same name falls back to a generated one.
            bool useGivenName = fileName != null && !IsFileNameRegistered(shortFileName);
            if (useGivenName)
            {
                storedFileName = GetFullPath(shortFileName);
            }
            resource = new FontResource2(storedFileName ?? GetImageFileName(data), ImageUtilities.LoadImage(data), data);
            streamResources[source.GetStream()] = resource;
            bool isNew = !streamSources.ContainsKey(resource);
            if (isNew)
            {
                streamSources.Add(resource, source);
            }
            source.GetStream().Dispose();
            result = resource;
        }
        return result;
    }

    /// <summary>
    /// Unlike ResolveStreamModule, this reads the bytes on every call, even on a hit, and leaves
    /// the source stream open.
    /// </summary>
    internal virtual NamedBlob2 ResolveBlobModule(BinaryLoader source, string fileName)
    {
        NamedBlob2 blob;
        byte[] data = new byte[source.GetStream().Length];
        source.GetStream().Seek(0L, SeekOrigin.Begin);
        source.GetStream().Read(data, 0, data.Length);
        // Equal contents give equal hashes, so a repeated blob returns the earlier NamedBlob2 and
        // keeps its first name.
        int hash = GuidConverter.ToGuid(data).GetHashCode();
        blob = blobsByHash.ContainsKey(hash) ? blobsByHash[hash] : null;
        NamedBlob2 result;
        string storedFileName;
        bool found = blob != null;
        string shortFileName;
        bool useGivenName, isNew;
        if (found)
        {
            result = blob;
        }
        else
        {
            storedFileName = null;
            shortFileName = Path.GetFileName(fileName);
            useGivenName = fileName != null && !IsFileNameRegistered(shortFileName);
            if (useGivenName)
            {
                storedFileName = GetFullPath(Path.GetFileName(fileName));
            }
            blob = new NamedBlob2(storedFileName ?? GetBlobFileName(), data);
            blobsByHash[hash] = blob;
            isNew = !blobSources.ContainsKey(blob);
            if (isNew)
            {
                blobSources.Add(blob, source);
            }
            result = blob;
        }
        return result;
    }

    /// <summary>
    /// Deduplicates like ResolveBlobModule, but names the blob with the source's own file path,
    /// which is not reserved in the used-names list.
    /// </summary>
    internal virtual KeyedBlob ResolveByteModule(ResourceDocument source)
    {
        KeyedBlob blob;
        byte[] data = new byte[source.GetStream().Length];
        source.GetStream().Seek(0L, SeekOrigin.Begin);
        source.GetStream().Read(data, 0, data.Length);
        int hash = GuidConverter.ToGuid(data).GetHashCode();
        blob = keyedBlobsByHash.ContainsKey(hash) ? keyedBlobsByHash[hash] : null;
        KeyedBlob result;
        bool found = blob != null;
        bool isNew;
        if (found)
        {
            result = blob;
        }
        else
        {
            blob = new KeyedBlob(source.GetFilePath(), data);
            keyedBlobsByHash[hash] = blob;
            isNew = !sourceMap.ContainsKey(blob);
            if (isNew)
            {
                sourceMap.Add(blob, source);
            }
            result = blob;
        }
        return result;
    }

    /// <summary>
    /// Does nothing here; a subclass may override it.
    /// </summary>
    [SkipPort(true)]
    internal virtual void ApplyConfigEntries(IDictionary<string, IList<ConfigEntry2>> configEntries)
    {
    }

    /// <summary>
    /// Each key gets one name for the life of the instance. The first new key is formatted with 0
    /// and the next with 1, and a repeated key returns its stored name.
    /// </summary>
    internal string GetUniqueName(string key)
    {
        string name = uniqueNames.ContainsKey(key) ? uniqueNames[key] : null;
        bool found = name != null;
        string result;
        if (found)
        {
            result = name;
        }
        else
        {
            name = string.Format(StringDecoder2.GetString(1580251225), uniqueNameCounter++);
            uniqueNames[key] = name;
            result = name;
        }
        return result;
    }

    /// <summary>
    /// Keeps only the characters the font's char map has a glyph for, and always drops U+202A to
    /// U+202E, the bidirectional embedding and override controls. For example, a, U+202E, b with
    /// glyphs for a and b gives ab.
    /// </summary>
    internal string CleanString(EmbeddedFontSource2 font, string text, string fileName)
    {
        CharMapBuilder charMap = GetCharMap(font, fileName);
        cleanBuilder.Length = 0;
        for (int index = 0; index < text.Length; index++)
        {
            bool keep = charMap.GetGlyphIndex(text[index]) >= 0 && (text[index] < '\u202A' || text[index] > '\u202E');
            if (keep)
            {
                cleanBuilder.Append(text[index]);
            }
        }
        string result = cleanBuilder.ToString();
        return result;
    }

    private byte[] NormalizeImageBytes(byte[] data)
    {
        byte[] result = ImageNormalizer.NormalizeImage(data);
        return result;
    }

    /// <summary>
    /// Holds one CharMapBuilder per name from GetGuidFileName; it is created on the first request
    /// and then shared by later CleanString calls for the same session.
    /// </summary>
    private CharMapBuilder GetCharMap(EmbeddedFontSource2 font, string fileName)
    {
        string key = GetGuidFileName(font.GetFontFile(), fileName);
        CharMapBuilder charMap = null;
        bool found = charMaps.TryGetValue(key, out charMap);
        CharMapBuilder result;
        if (found)
        {
            result = charMap;
        }
        else
        {
            charMap = new CharMapBuilder(font.GetFontFile(), false);
            charMaps[key] = charMap;
            bool isNew = !entrySourceMap.ContainsKey(charMap);
            if (isNew)
            {
                entrySourceMap.Add(charMap, font);
            }
            result = charMap;
        }
        return result;
    }

    /// <summary>
    /// Tests and reserves in one step: an absent name is added in lower case and false is returned.
    /// So "Logo.PNG" followed by "logo.png" gives false, then true.
    /// </summary>
    private bool IsFileNameRegistered(string fileName)
    {
        bool registered = usedFileNames.Contains(fileName.ToLowerInvariant());
        bool result;
        if (registered)
        {
            result = true;
        }
        else
        {
            usedFileNames.Add(fileName.ToLowerInvariant());
            result = false;
        }
        return result;
    }

    private string GetImageFileName(byte[] data)
    {
        string extension = ImageUtilities.FormatToExtension(ImageUtilities.DetectFormat(data));
        string candidate;
        bool isConflict;
        string result;
        // Each try consumes a fresh id, so the loop ends on the first formatted name not yet used
        // and reserves it.
        for (; ; )
        {
            candidate = string.Format(StringDecoder2.GetString(1580251242), NextResourceId(), extension);
            isConflict = usedFileNames.Contains(candidate);
            if (!isConflict)
            {
                usedFileNames.Add(candidate);
                result = GetFullPath(candidate);
                break;
            }
        }
        return result;
    }

    private string GetBlobFileName()
    {
        string candidate;
        bool isConflict;
        string result;
        for (; ; )
        {
            candidate = string.Format(StringDecoder2.GetString(1581227780), NextResourceId());
            isConflict = usedFileNames.Contains(candidate);
            if (!isConflict)
            {
                usedFileNames.Add(candidate);
                result = GetFullPath(candidate);
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Cached per session object. The first call stores fileName if one is given, otherwise a path
    /// built from a Guid of the settings. Later calls for that session return the stored name
    /// whatever fileName they pass.
    /// </summary>
    private string GetGuidFileName(ItemSettings settings, string fileName)
    {
        string storedFileName = null;
        bool known = sessionFileNames.ContainsKey(settings.GetSession());
        if (known)
        {
            storedFileName = sessionFileNames[settings.GetSession()];
        }
        bool missing = storedFileName == null;
        byte[] guidBytes;
        Guid guidValue;
        string guidText;
        if (missing)
        {
            // Bytes 0 to 3 hold the name hash and bytes 4 to 7 the style, both little-endian, and
            // bytes 8 to 15 stay zero. Equal name and style therefore give the same Guid.
            guidBytes = new byte[16];
            UtilityHelpers.WriteInt32LittleEndian(ComputeStringHash(settings.GetName()), guidBytes, 0);
            UtilityHelpers.WriteInt32LittleEndian((int)settings.GetStyle(), guidBytes, 4);
            guidValue = new Guid(guidBytes);
            guidText = guidValue.ToString(StringDecoder2.GetString(1580717241));
            storedFileName = fileName ?? GetFullPath(string.Format(StringDecoder2.GetString(1580364280), guidText, StringDecoder2.GetString(1580251255)));
            sessionFileNames.Add(settings.GetSession(), storedFileName);
        }
        string result = storedFileName;
        return result;
    }

    private string GetFullPath(string fileName)
    {
        string result = PathUtil.CombineWithSeparator(basePath, fileName);
        return result;
    }

    /// <summary>
    /// Consumes four characters per round: chars 0 and 1 are packed into low, chars 2 and 3 into
    /// high, and missing characters count as 0. For "ab", low is (98 &lt;&lt; 16) + 97 = 6422625,
    /// hash1 is mixed once and the loop breaks, so hash2 keeps its seed. An empty string just
    /// combines the two seeds. Int overflow wraps in the default unchecked context.
    /// </summary>
    private static int ComputeStringHash(string text)
    {
        int hash1 = 352654597;
        int hash2 = hash1;
        int offset = 0;
        int remaining = text.Length;
        while (remaining > 0)
        {
            int char0 = text[offset];
            int char1 = 0;
            if (remaining > 1)
            {
                char1 = text[offset + 1];
            }
            int char2 = 0;
            if (remaining > 2)
            {
                char2 = text[offset + 2];
            }
            int char3 = 0;
            if (remaining > 3)
            {
                char3 = text[offset + 3];
            }
            int low = char1;
            low <<= 16;
            low += char0;
            int high = char3;
            high <<= 16;
            high += char2;
            hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ low;
            // With two or fewer characters left there is no high pair, so hash2 is not updated in
            // this round.
            if (remaining <= 2)
            {
                break;
            }
            hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ high;
            offset += 4;
            remaining -= 4;
        }
        int result = hash1 + hash2 * 1566083941;
        return result;
    }

    private int NextResourceId()
    {
        int next = resourceCounter + 1;
        resourceCounter = next;
        return next;
    }

    internal RecordMetadata GetOptions()
    {
        RecordMetadata result = options;
        return result;
    }

    internal void SetOptions(RecordMetadata value)
    {
        options = value;
    }

    internal NameTable9<CharMapBuilder> GetNameTable()
    {
        NameTable9<CharMapBuilder> result = charMaps;
        return result;
    }

    internal IList<NamedBinding7> GetEntries()
    {
        IList<NamedBinding7> result = entries;
        return result;
    }

    protected IDictionary<Stream, FontResource2> GetStreamModules()
    {
        IDictionary<Stream, FontResource2> result = streamResources;
        return result;
    }

    protected IDictionary<int, NamedBlob2> GetHashedBlobs()
    {
        IDictionary<int, NamedBlob2> result = blobsByHash;
        return result;
    }

    protected IDictionary<int, KeyedBlob> GetHashedModules()
    {
        IDictionary<int, KeyedBlob> result = keyedBlobsByHash;
        return result;
    }
}
