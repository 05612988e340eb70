/*
 * Loads character-map matchers from resources embedded in the executing assembly and fills them
 * through a parser chosen by the matcher's encoding type. Open(name, options) first checks a
 * shared matcher cache. For names with one particular prefix it builds a two-byte encoding
 * directly; otherwise it reads the embedded resource. Either way, the new matcher is stored in the
 * cache. GetBytes serializes a matcher through the single CMapWriter the store keeps.
 */
using System;
using System.IO;
using System.Reflection;
internal sealed class ResourceStore : IFileStore, IArchiveWriter, IEncodingProvider
{
    private readonly CMapWriter cmapWriter;

    public ResourceStore() { cmapWriter = new CMapWriter(); }

    public void Write(CharClassMatcher matcher, Stream stream) { CreateParser(matcher).Parse(stream); }

    /// <summary>
    /// An unopenable resource throws ArgumentException with the name formatted into the message,
    /// and the using block disposes the stream after parsing.
    /// </summary>
    public void Write(CharClassMatcher matcher, string name) { using (Stream stream = Open(name)) { if (stream == null) throw new ArgumentException(string.Format(StringTable5.Lookup(-844158795), name)); CreateParser(matcher).Parse(stream); } }

    public byte[] GetBytes(CharClassMatcher matcher) { return cmapWriter.GetBytes(matcher, matcher.GetLabel(), matcher.GetEnabled(), matcher.GetFilter()); }

    /// <summary>
    /// Opens and disposes the resource only to test that it is present.
    /// </summary>
    public bool Exists(string name) { using (Stream stream = Open(name)) { return stream != null; } }

    /// <summary>
    /// The source map's keys are read through its concrete type, a key-group index or a list-width
    /// map, and each value is copied into target.CreateRoot().
    /// </summary>
    public void CopyTo(CharClassMatcher source, CharClassMatcher target) { IIdMap map = source.CreateRoot(); if (map is IIndexedIdMap) { foreach (uint key in ((KeyGroupIndex)map).Indices.Keys) { target.CreateRoot().SetItem(key, map.GetItem(key)); } } else { foreach (uint key in ((ListWidthMap)map).Lists.Keys) { target.CreateRoot().SetItem(key, map.GetItem(key)); } } }

    public void Save(CharClassMatcher matcher, Stream stream) { matcher.CreateRoot().Clear(); Write(matcher, stream); }

    /// <summary>
    /// The cache is keyed by the exact name, while the prefix test uses the lowercased name. Within
    /// the prefix branch, a final 'h' sets the two-byte encoding's flag; a name ending "-H" counts
    /// because it is lowercased first.
    /// </summary>
    public CharClassMatcher Open(string name, CharClassMatcher.LoadOptions2 options) { CharClassMatcher matcher; if (Dictionaries.GetInstance().GetMatcherCache().TryGetValue(name, out matcher)) return matcher; string lowerName = name.ToLower(); if (lowerName.IndexOf(StringTable5.Lookup(-844158630)) == 0) { matcher = new TwoByteFontEncoding(lowerName[lowerName.Length - 1] == 'h'); } else { using (Stream stream = Open(name)) { if (stream == null) throw new ArgumentException(string.Format(StringTable5.Lookup(-844158795), name)); matcher = ImageReader.Read(options, stream); } } Dictionaries.GetInstance().GetMatcherCache().Add(name, matcher); return matcher; }

    /// <summary>
    /// The resource name comes from formatting a fixed pattern with name, and the stream is opened
    /// from the executing assembly.
    /// </summary>
    public Stream Open(string name) { string resourceName = string.Format(StringTable5.Lookup(-844158614), name); Assembly assembly = Assembly.GetExecutingAssembly(); return PlatformHelper.OpenEmbeddedResourceIn(resourceName, StringTable5.Lookup(-844178368), assembly); }

    /// <summary>
    /// Non-simple encodings get a checker over list-backed roots, and simple ones get a checker
    /// over dictionary-backed roots.
    /// </summary>
    private ResourceStore.KeyChecker CreateKeyChecker(CharClassMatcher matcher) { if (matcher.CreateRangeSetInfo() != EncodingType.Simple) { return new ListBackedChecker(matcher as FontProgramHolder); } return new DictBackedChecker(matcher as FontEncodingBase); }

    /// <summary>
    /// Parser choice follows the same test: table writer for non-simple encodings, range reader for
    /// simple ones.
    /// </summary>
    private CMapSectionParser CreateParser(CharClassMatcher matcher) { if (matcher.CreateRangeSetInfo() != EncodingType.Simple) { return new TableImageWriter(matcher); } return new CMapRangeReader(matcher); }
    private sealed class ListBackedChecker : ResourceStore.KeyChecker
    {
        private readonly FontProgramHolder holder;
        public ListBackedChecker(FontProgramHolder holder) { this.holder = holder; }
        /// <summary>
        /// Looks the key up in the root's per-key lists.
        /// </summary>
        public override bool HasKey(uint key) { System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<int>> lists = (holder.CreateRoot() as ListWidthMap).Lists; return lists.ContainsKey(key); }
    }
    private sealed class DictBackedChecker : ResourceStore.KeyChecker
    {
        private readonly FontEncodingBase encoding;
        public DictBackedChecker(FontEncodingBase encoding) { this.encoding = encoding; }
        /// <summary>
        /// Looks the key up in the root's per-key indices.
        /// </summary>
        public override bool HasKey(uint key) { System.Collections.Generic.Dictionary<uint, int> indices = (encoding.CreateRoot() as KeyGroupIndex).Indices; return indices.ContainsKey(key); }
    }
    /// <summary>
    /// Common base that lets either checker answer key membership without the caller knowing which
    /// root type lies behind it.
    /// </summary>
    private abstract class KeyChecker
    {
        public abstract bool HasKey(uint key);
    }
}
