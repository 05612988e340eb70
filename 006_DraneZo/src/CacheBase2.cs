/*
 * Caches resources for one font name: image entries keyed by content and crop settings, character
 * maps and generated names keyed by descriptor session, and numbered aliases. Image bytes go
 * through NormalizeData, are hashed together with the crop margins, are cropped and re-encoded if
 * needed, and are then stored as an ImageData with a generated, prefixed name. A descriptor's name
 * comes from a GUID built from a hash of its font name, its style and its session version. That
 * name also keys the character map that FilterControlCharacters uses. Nothing in this class
 * removes cache entries, and two instance counters keep the generated image and alias names
 * distinct.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal abstract class CacheBase2
{
    /// <summary>
    /// Counter used by GetAlias. It is post-incremented, so the first alias gets number 0.
    /// </summary>
    private int aliasIndex;
    /// <summary>
    /// Counter used by NextImageIndex. It is pre-incremented, so the first image name gets number
    /// 1.
    /// </summary>
    private int imageIndex;
    /// <summary>
    /// Font name from the constructor. AddPrefix puts it in front of every generated image name and
    /// descriptor name.
    /// </summary>
    private readonly string prefix;
    /// <summary>
    /// Reused by each FilterControlCharacters call and cleared at the start of it.
    /// </summary>
    private readonly StringBuilder buffer = new StringBuilder();
    private readonly Dictionary<int, ImageData> entries = new Dictionary<int, ImageData>();
    /// <summary>
    /// normalizedData and normalizedSources share the same hash key. The source array is kept so
    /// that a cache hit can be confirmed by reference identity.
    /// </summary>
    private readonly Dictionary<int, byte[]> normalizedData = new Dictionary<int, byte[]>();
    private readonly Dictionary<int, byte[]> normalizedSources = new Dictionary<int, byte[]>();
    private readonly NameTable9<CharMapBuilder> charMaps = new NameTable9<CharMapBuilder>();
    /// <summary>
    /// Keyed by the session object, not by the descriptor, so every descriptor that shares a
    /// session shares a name.
    /// </summary>
    private readonly Dictionary<StreamSourceBase, string> descriptorNames = new Dictionary<StreamSourceBase, string>();
    private readonly Dictionary<string, string> aliases = new Dictionary<string, string>();
    private RecordMetadata options = new RecordMetadata();
    /// <summary>
    /// AddEntry appends here and GetPendingEntries exposes the list. Nothing in this class empties
    /// it.
    /// </summary>
    private List<NamedBinding7> pendingEntries = new List<NamedBinding7>();

    protected CacheBase2(string fontName)
    {
        prefix = fontName;
    }

    internal virtual string ComputeName(ItemSettings descriptor)
    {
        string nameKey = GetDescriptorName(descriptor);
        return nameKey;
    }

    /// <summary>
    /// The key is computed from the normalized bytes before any cropping. Repeat calls with the
    /// same input and margins therefore hit the same entry, even though the stored bytes are the
    /// cropped, re-encoded ones.
    /// </summary>
    internal virtual ImageData GetEntry(byte[] fontData, CropMargins tableMode)
    {
        fontData = NormalizeData(fontData);
        int key = CropMargins.ComputeHashCode(fontData, tableMode);
        ImageData indexer = null;
        if (!entries.TryGetValue(key, out indexer))
        {
            // Cropping happens only when margins are given and HasPositiveMargin is true. The
            // cropped image is disposed once it has been re-encoded.
            if (tableMode != null && tableMode.HasPositiveMargin())
            {
                using (ManagedImage pkcs7Stream = tableMode.CropImage(fontData))
                {
                    fontData = ImageConverter2.EncodeImage(pkcs7Stream);
                }
            }

            // The name is made from the final bytes, so its extension follows the format detected
            // after any re-encode. Each cache miss uses up one image index.
            indexer = new ImageData(CreateImageName(fontData), ImageUtilities.LoadImage(fontData), fontData);
            entries[key] = indexer;
        }

        return indexer;
    }

    [SkipPort(true)]
    internal virtual void Initialize()
    {
    }

    /// <summary>
    /// The same name always gets back the alias it received first. A new name gets the next counter
    /// value placed into the decoded template.
    /// </summary>
    internal string GetAlias(string name)
    {
        if (aliases.TryGetValue(name, out string fontName))
        {
            return fontName;
        }

        fontName = string.Format(StringDecoder2.GetString(1580251225), aliasIndex++);
        aliases[name] = fontName;
        return fontName;
    }

    /// <summary>
    /// Keeps each character that the descriptor's char map gives a glyph index of 0 or more.
    /// substitute lists the original positions of the dropped characters, for example "aXb" with X
    /// unmapped returns "ab" and substitute [1].
    /// </summary>
    internal string FilterControlCharacters(ItemSettings descriptor, string text, out List<int> substitute)
    {
        CharMapBuilder fontIndexer = GetCharMap(descriptor);

        substitute = new List<int>();
        buffer.Length = 0;
        for (int i = 0; i < text.Length; i++)
        {
            // U+202A to U+202E are the bidirectional embedding and override controls. They are
            // dropped even when the font maps them.
            if (fontIndexer.GetGlyphIndex(text[i]) >= 0 && (text[i] < '\u202A' || text[i] > '\u202E'))
            {
                buffer.Append(text[i]);
                continue;
            }

            substitute.Add(i);
        }

        return buffer.ToString();
    }

    internal void AddEntry(LogLevel doc, string content)
    {
        pendingEntries.Add(new NamedBinding7(doc, content));
    }

    /// <summary>
    /// Arrays do not override GetHashCode, so the key identifies the array object, not its
    /// contents. ReferenceEquals is evaluated only after TryGetValue succeeds, so the
    /// normalizedSources lookup always finds its key. If a different array has the same hash, it
    /// replaces the stored pair.
    /// </summary>
    private byte[] NormalizeData(byte[] fontData)
    {
        int hash = fontData.GetHashCode();
        if (!normalizedData.TryGetValue(hash, out byte[] data) || !ReferenceEquals(normalizedSources[hash], fontData))
        {
            data = ImageConverter2.EnsureSupported(fontData);
            normalizedData[hash] = data;
            normalizedSources[hash] = fontData;
        }

        return data;
    }

    /// <summary>
    /// Builds one CharMapBuilder per descriptor name on first use and reuses it after that.
    /// </summary>
    private CharMapBuilder GetCharMap(ItemSettings descriptor)
    {
        string fontName = GetDescriptorName(descriptor);
        if (!charMaps.TryGetValue(fontName, out CharMapBuilder fontIndexer))
        {
            fontIndexer = new CharMapBuilder(descriptor, false);
            charMaps[fontName] = fontIndexer;
        }

        return fontIndexer;
    }

    private string CreateImageName(byte[] data)
    {
        ImageKind2 dataChecksum = ImageUtilities.DetectFormat(data);
        string basicName = string.Format(StringDecoder2.GetString(1580251242), NextImageIndex(), ImageUtilities.FormatToExtension(dataChecksum));
        string fontName = AddPrefix(basicName);
        return fontName;
    }

    private string GetDescriptorName(ItemSettings descriptor)
    {
        // The first descriptor seen for a session fixes the name. Later descriptors with that
        // session get the cached name even if their font name or style differ.
        if (!descriptorNames.TryGetValue(descriptor.GetSession(), out string nameKey))
        {
            // Little-endian layout: bytes 0-3 hold the name hash, 4-7 the style, and 8-11 the
            // session version. The last four bytes are not written.
            byte[] nameKeyBytes = new byte[16];

            UtilityHelpers.WriteInt32LittleEndian(HashString(descriptor.GetName()), nameKeyBytes, 0);
            UtilityHelpers.WriteInt32LittleEndian((int)descriptor.GetStyle(), nameKeyBytes, 4);
            UtilityHelpers.WriteInt32LittleEndian(descriptor.GetSession().GetVersion(), nameKeyBytes, 8);

            Guid nameKeyGuid = new Guid(nameKeyBytes);
            string basicName = nameKeyGuid.ToString(StringDecoder2.GetString(1580717241));
            nameKey = AddPrefix(string.Format(StringDecoder2.GetString(1580364280), basicName, StringDecoder2.GetString(1580251255)));
            descriptorNames.Add(descriptor.GetSession(), nameKey);
        }

        return nameKey;
    }

    private string AddPrefix(string fontName)
    {
        fontName = PathUtil.CombineWithSeparator(prefix, fontName);
        return fontName;
    }

    /// <summary>
    /// Reads the string four characters at a time. c1:c0 are packed into nums (c1 in the high 16
    /// bits) and c3:c2 into numsAux. Each half keeps its own running value, updated as h*33 plus
    /// h&gt;&gt;27, then XORed with its packed pair.
    /// </summary>
    private static int HashString(string s)
    {
        int hashIndex = 352654597;
        int hashAux = hashIndex;
        int offset = 0;
        for (int remain = s.Length; remain > 0; remain -= 4)
        {
            int c0 = s[offset];
            int c1 = 0;
            if (remain > 1)
            {
                c1 = s[offset + 1];
            }

            int c2 = 0;
            if (remain > 2)
            {
                c2 = s[offset + 2];
            }

            int c3 = 0;
            if (remain > 3)
            {
                c3 = s[offset + 3];
            }

            int nums = c1;
            nums <<= 16;
            nums += c0;

            int numsAux = c3;
            numsAux <<= 16;
            numsAux += c2;

            hashIndex = ((((hashIndex << 5) + hashIndex) + (hashIndex >> 27)) ^ nums);

            // For a string of length 6, the second pass has remain 2, so chars 4-5 go into
            // hashIndex and the loop stops before hashAux. For length 7, char 6 also goes into
            // hashAux.
            if (remain <= 2)  // end of string (possible incomplete last character)
            {
                break;
            }

            hashAux = ((((hashAux << 5) + hashAux) + (hashAux >> 27)) ^ numsAux);

            offset += 4;
        }

        // For an empty string the loop never runs, so the result is the seed plus the seed times
        // 1566083941.
        return hashIndex + (hashAux * 1566083941);
    }

    private int NextImageIndex()
    {
        int i = ++imageIndex;
        return i;
    }

    internal RecordMetadata GetOptions()
    {
        RecordMetadata result = options;
        return result;
    }

    internal void SetOptions(RecordMetadata arg)
    {
        options = arg;
    }

    /// <summary>
    /// Returns the live table, so anything a caller adds here is seen by GetCharMap.
    /// </summary>
    internal NameTable9<CharMapBuilder> GetLayoutCache()
    {
        NameTable9<CharMapBuilder> result = charMaps;
        return result;
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    internal IList<NamedBinding7> GetPendingEntries()
    {
        List<NamedBinding7> result = pendingEntries;
        return result;
    }

    /// <summary>
    /// Gives subclasses the live image cache, keyed by CropMargins.ComputeHashCode values.
    /// </summary>
    protected Dictionary<int, ImageData> GetEntries()
    {
        Dictionary<int, ImageData> result = entries;
        return result;
    }
}
