using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal abstract class ReferenceCacheBase
{
    private int numberedNameCounter;
    private int uniqueCounter;

    private readonly string projectDirectory;
    private readonly StringBuilder textBuilder = new StringBuilder();
    private readonly IDictionary<Stream, AssemblyInfo> loadedAssemblies = new Dictionary<Stream, AssemblyInfo>();
    private readonly IDictionary<int, ModuleInfo2> loadedModules = new Dictionary<int, ModuleInfo2>();
    private readonly IDictionary<int, BlobRecord> loadedDocuments = new Dictionary<int, BlobRecord>();
    private readonly IDictionary<int, byte[]> loadedData = new Dictionary<int, byte[]>();
    private readonly OrderedMap2<CharacterMap4> characterMaps = new OrderedMap2<CharacterMap4>();
    private readonly IDictionary<StreamSource, string> referenceNames = new Dictionary<StreamSource, string>();
    private readonly IDictionary<string, string> numberedNames = new Dictionary<string, string>();
    private DocumentInfo3 options = new DocumentInfo3();
    private List<ResourceHandle> items = new List<ResourceHandle>();
    private readonly IList<string> usedNames = new List<string>();

    protected readonly IDictionary<AssemblyInfo, AssemblySource> assemblySources = new Dictionary<AssemblyInfo, AssemblySource>();
    protected readonly IDictionary<ModuleInfo2, ModuleSource> moduleSources = new Dictionary<ModuleInfo2, ModuleSource>();
    protected readonly IDictionary<BlobRecord, SourceDocument2> documentSources = new Dictionary<BlobRecord, SourceDocument2>();
    protected readonly IDictionary<CharacterMap4, EmbeddedFont> sourceReferences = new Dictionary<CharacterMap4, EmbeddedFont>();

    protected ReferenceCacheBase(string directory)
    {
        projectDirectory = directory;
    }

    /// <summary>
    /// Gets the reference name of font data.
    /// </summary>
    /// <param name="font">The font data.</param>
    /// <param name="name">The desired name, or null for a generated one.</param>
    /// <returns>The reference name.</returns>
    internal virtual string GetReferenceName(FontData2 font, string name)
    {
        return GetOrCreateReferenceName(font, name);
    }

    /// <summary>
    /// Registers an assembly source.
    /// </summary>
    /// <param name="source">The source to register.</param>
    /// <param name="filePath">The desired file path, or null for a generated one.</param>
    /// <returns>An assembly info instance.</returns>
    internal virtual AssemblyInfo LoadAssembly(AssemblySource source, string filePath)
    {
        // The cache is keyed by the stream instance, and Stream uses reference equality, so only
        // the same stream object is answered from here; another stream with equal bytes gets its
        // own entry.
        if (loadedAssemblies.TryGetValue(source.GetStream(), out AssemblyInfo result))
        {
            return result;
        }

        byte[] stream = new byte[source.GetStream().Length];
        source.GetStream().Seek(0, SeekOrigin.Begin);
        source.GetStream().Read(stream, 0, stream.Length);
        // Conversion comes before naming and ReadInfo, so the generated extension and the info
        // describe the converted bytes.
        stream = ConvertBytes(stream);

        string path = null;
        string name = Path.GetFileName(filePath);

        // filePath must be tested first: Path.GetFileName(null) returns null, and IsNameUsed would
        // then fail on ToLowerInvariant. A requested name is kept only if its file part is not yet
        // taken; otherwise a generated name is used.
        if (filePath != null && !IsNameUsed(name))
        {
            path = GetProjectPath(name);
        }

        result = new AssemblyInfo(
            path ?? GenerateFileName(stream),
            ImageCodec.ReadInfo(stream),
            stream);

        loadedAssemblies[source.GetStream()] = result;

        if (!assemblySources.ContainsKey(result))
        {
            assemblySources.Add(result, source);
        }

        // The disposed stream stays in loadedAssemblies as a key. A later call with it returns at
        // the cache check before any read.
        source.GetStream().Dispose();

        return result;
    }

    /// <summary>
    /// Registers a module source.
    /// </summary>
    /// <param name="source">The source to register.</param>
    /// <param name="filePath">The desired file path, or null for a generated one.</param>
    /// <returns>A module info instance.</returns>
    internal virtual ModuleInfo2 LoadModule(ModuleSource source, string filePath)
    {
        ModuleInfo2 result;
        byte[] array = new byte[source.GetStream().Length];
        source.GetStream().Seek(0, SeekOrigin.Begin);
        source.GetStream().Read(array, 0, array.Length);
        // Modules are keyed by content, through the hash of a Guid made from the bytes. Any two
        // contents whose keys match share the first entry.
        var key = GuidConverter2.ToGuid(array).GetHashCode();

        result = loadedModules.ContainsKey(key) ? loadedModules[key] : null;

        if (result != null)
        {
            return result;
        }

        string path = null;
        string fileName = Path.GetFileName(filePath);

        if (filePath != null && !IsNameUsed(fileName))
        {
            path = GetProjectPath(Path.GetFileName(filePath));
        }

        // Generated module names come from a numbered pattern, with no extension detected from the
        // data.
        result = new ModuleInfo2(path ?? GenerateIndexedName(), array);
        loadedModules[key] = result;

        if (!moduleSources.ContainsKey(result))
        {
            moduleSources.Add(result, source);
        }

        return result;
    }

    internal virtual BlobRecord LoadDocument(SourceDocument2 source)
    {
        byte[] array = new byte[source.GetStream().Length];
        source.GetStream().Seek(0, SeekOrigin.Begin);
        source.GetStream().Read(array, 0, array.Length);
        Guid guid = GuidConverter2.ToGuid(array);
        var key = guid.GetHashCode();

        BlobRecord record = loadedDocuments.ContainsKey(key) ? loadedDocuments[key] : null;

        if (record != null)
        {
            return record;
        }

        // Documents keep the source's own path, and no name is reserved for them.
        record = new BlobRecord(source.GetFilePath(), array);
        loadedDocuments[key] = record;

        if (!documentSources.ContainsKey(record))
        {
            documentSources.Add(record, source);
        }

        return record;
    }

    [ElementTag(true)]
    internal virtual void ApplyImportMap(IDictionary<string, IList<PageDocument2>> map)
    {

    }

    /// <summary>
    /// Gets a numbered name for a key, creating it on first use.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns>A numbered name.</returns>
    internal string GenerateNumberedName(string key)
    {
        if (numberedNames.ContainsKey(key))
        {
            return numberedNames[key];
        }

        var index = numberedNameCounter;
        numberedNameCounter++;
        // The first new key gets index 0. A key seen before returns its first name.
        numberedNames[key] = string.Format(StringTable5.Lookup(-845079506), index);
        return numberedNames[key];
    }

    /// <summary>
    /// Keeps the characters of a text that the font can display.
    /// </summary>
    /// <param name="font">The font.</param>
    /// <param name="text">The text.</param>
    /// <param name="name">The desired reference name of the font.</param>
    /// <returns>The filtered text.</returns>
    internal string FilterDisplayText(EmbeddedFont font, string text, string name)
    {
        var _ = GetCharacterMap(font, name);
        // The builder is shared, so this is reset on every call and calls must not overlap.
        textBuilder.Length = 0;

        for (var i = 0; i < text.Length; i++)
        {
            // A negative glyph index means the font has no glyph for the character.
            if (_.GetGlyphIndex(text[i]) < 0) continue;
            // U+202A to U+202E are the bidirectional embedding and override controls. They are
            // dropped even when the font maps them.
            if (text[i] >= 0x202a && text[i] <= 0x202e) continue;
            textBuilder.Append(text[i]);
        }

        return textBuilder.ToString();
    }

    /// <summary>
    /// Converts the input to a supported format.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <returns>A byte array instance.</returns>
    private byte[] ConvertBytes(byte[] input)
    {
        return ImageBytes.ConvertToSupportedFormat(input);
    }

    /// <summary>
    /// Gets the character map of a font.
    /// </summary>
    /// <param name="font">The font.</param>
    /// <param name="name">The desired reference name.</param>
    /// <returns>A character map instance.</returns>
    private CharacterMap4 GetCharacterMap(EmbeddedFont font, string name)
    {
        // Maps are keyed by reference name, so fonts with the same source share one map.
        // sourceReferences keeps the first EmbeddedFont seen for it.
        var key = GetOrCreateReferenceName(font.GetFontProgram(), name);
        CharacterMap4 _;

        if (characterMaps.TryGetValue(key, out _))
        {
            return _;
        }

        _ = new CharacterMap4(font.GetFontProgram(), false);
        characterMaps[key] = _;

        if (!sourceReferences.ContainsKey(_))
        {
            sourceReferences.Add(_, font);
        }

        return _;
    }

    /// <summary>
    /// Determines if a name is already used, and marks it as used.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>True if the name is used; otherwise, false.</returns>
    private bool IsNameUsed(string name)
    {
        // A false result also adds the name, in lower case, to usedNames.
        if (usedNames.Contains(name.ToLowerInvariant()))
        {
            return true;
        }

        usedNames.Add(name.ToLowerInvariant());
        return false;
    }

    /// <summary>
    /// Generates an unused file name from the detected format of the data.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns>A file name qualified with the project directory.</returns>
    private string GenerateFileName(byte[] data)
    {
        var extension = ImageCodec.GetExtension(ImageCodec.DetectFormat(data));
        string text;

        // NextId never repeats, so this loop only skips names already reserved through requested
        // paths.
        do
        {
            text = string.Format(StringTable5.Lookup(-845079493), NextId(), extension);
        }
        while (usedNames.Contains(text));

        usedNames.Add(text);
        return GetProjectPath(text);
    }

    /// <summary>
    /// Generates an unused numbered file name.
    /// </summary>
    /// <returns>A file name qualified with the project directory.</returns>
    private string GenerateIndexedName()
    {
        string text;

        do
        {
            text = string.Format(StringTable5.Lookup(-844222326), NextId());
        }
        while (usedNames.Contains(text));

        usedNames.Add(text);
        return GetProjectPath(text);
    }

    /// <summary>
    /// Gets the reference name of font data, creating it on first use.
    /// </summary>
    /// <param name="font">The font data.</param>
    /// <param name="name">The desired name, or null for a generated one.</param>
    /// <returns>A string instance.</returns>
    private string GetOrCreateReferenceName(FontData2 font, string name)
    {
        string text = null;

        if (referenceNames.ContainsKey(font.GetSource()))
        {
            text = referenceNames[font.GetSource()];
        }

        if (text == null)
        {
            // Only bytes 0–7 are set: the name hash, then the style. The rest stay zero, so equal
            // name and style always give the same Guid and path.
            byte[] array = new byte[16];
            StreamCopier.WriteInt32(ComputeStringHash(font.GetName()), array, 0);
            StreamCopier.WriteInt32((int)font.GetStyle(), array, 4);

            Guid guid = new Guid(array);
            var arg = guid.ToString(StringTable5.Lookup(-844728932));
            // Only the first call for a source decides the name; a different name passed later is
            // ignored.
            var left = name ?? GetProjectPath(string.Format(StringTable5.Lookup(-844903623), arg, StringTable5.Lookup(-845079352)));

            text = left;
            referenceNames.Add(font.GetSource(), text);
        }

        return text;
    }

    /// <summary>
    /// Gets a file name qualified with the project directory.
    /// </summary>
    /// <param name="file">A file name.</param>
    /// <returns>A file name qualified with the project directory.</returns>
    private string GetProjectPath(string file)
    {
        return PathUtil2.Combine(projectDirectory, file);
    }

    /// <summary>
    /// Gets a hash code.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <returns>An integer.</returns>
    private static int ComputeStringHash(string input)
    {
        // Each round reads four chars. Chars 0 and 1 go into num5, with the second in the high 16
        // bits; chars 2 and 3 go into num7. For "AB", num5 = 0x42 << 16 + 0x41 = 0x420041.
        // Arithmetic wraps on overflow.
        int hash1 = 352654597;
        int hash2 = hash1;
        var index = 0;

        for (var _ = input.Length; _ > 0; _ -= 4)
        {
            int num2 = input[index];
            int num3 = 0;

            if (_ > 1)
            {
                num3 = input[index + 1];
            }

            int num6 = 0;

            if (_ > 2)
            {
                num6 = input[index + 2];
            }

            int num4 = 0;

            if (_ > 3)
            {
                num4 = input[index + 3];
            }

            int num5 = num3;
            num5 <<= 16;
            num5 += num2;
            int num7 = num4;
            num7 <<= 16;
            num7 += num6;
            // + binds tighter than ^, so the shifted sum is built first and then XORed with num5.
            hash1 = (hash1 << 5) + hash1 + (hash1 >> 27) ^ num5;

            // With two or fewer chars left in this round, hash2 is not updated. For "AB" only
            // hash1 changes.
            if (_ <= 2)
            {
                break;
            }

            hash2 = (hash2 << 5) + hash2 + (hash2 >> 27) ^ num7;
            index += 4;
        }

        return hash1 + hash2 * 1566083941;
    }

    /// <summary>
    /// Gets a unique integer.
    /// </summary>
    /// <returns>A unique integer.</returns>
    private int NextId()
    {
        // Ids start at 1 and are shared by both name generators.
        var result = uniqueCounter + 1;
        uniqueCounter = result;
        return result;
    }

    internal DocumentInfo3 GetOptions()
    {
        return options;
    }

    internal void SetOptions(DocumentInfo3 value)
    {
        options = value;
    }

    internal OrderedMap2<CharacterMap4> GetSources()
    {
        return characterMaps;
    }

    internal IList<ResourceHandle> GetItems()
    {
        return items;
    }

    protected IDictionary<Stream, AssemblyInfo> GetAssemblySources()
    {
        return loadedAssemblies;
    }

    protected IDictionary<int, ModuleInfo2> GetModuleSources()
    {
        return loadedModules;
    }

    protected IDictionary<int, BlobRecord> GetDocumentSources()
    {
        return loadedDocuments;
    }
}
