/*
 * Gathers several separate pieces of a style and document pipeline. ScopeResolver turns media text
 * into a parsed media list by binding it into a new stylesheet and reading back the first rule; it
 * then tests each item of that list against a context. Several property definitions each pair a
 * key name with a value kind, an inheritance flag and an initial value, and the keyword-based ones
 * share one static registry per type. HashedFileIndex keeps one cache per thread of TrueType data,
 * grouped by lower-cased name and matched on source name plus version. IndexedResolver maps a
 * stored index into one of two palette ranges and falls back to a pass-through evaluator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;

/// <summary>
/// Resolves media text against the style engine of a session, and checks a parsed media list
/// against a value context.
/// </summary>
internal sealed class ScopeResolver : IResourceResolver2
{
    /// <summary>
    /// The returned text starts as a decoded default and is replaced by the parsed list's own text
    /// when parsing succeeds. The tuple's list is never null: when parsing gives null, an empty
    /// KeyedItemList is returned with the default text.
    /// </summary>
    public Tuple<string, IStringList> ResolveResource(string media, DocumentSession2 session)
    {
        string text = StringDecoder2.GetString(1580382822);
        // The cast expects ParseMediaList to return a KeyedItemList or null; any other IStringList
        // implementation would throw InvalidCastException here.
        KeyedItemList list = (KeyedItemList)ParseMediaList(media, session);
        if (list != null)
        {
            text = list.GetTextValue();
        }
        return new Tuple<string, IStringList>(text, list ?? new KeyedItemList());
    }

    /// <summary>
    /// Returns true on the first item that matches the context and stops scanning; an empty list
    /// gives false. The media argument must be a KeyedItemList, or the cast throws.
    /// </summary>
    public bool CanResolve(IStringList media, ValueContext context)
    {
        KeyedItemList list = (KeyedItemList)media;
        for (int i = 0; i < list.GetLength(); i++)
        {
            if (list[i].Matches(context))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Works only when the session's render state is a StyleEngine; any other state gives null. The
    /// media text is formatted into a decoded template, bound into a freshly computed stylesheet,
    /// and the media list of the first rule is returned.
    /// </summary>
    private IStringList ParseMediaList(string media, DocumentSession2 session)
    {
        StyleEngine engine = session.GetRenderState() as StyleEngine;
        if (engine == null)
        {
            return null;
        }
        string css = string.Format(StringDecoder2.GetString(1580382836), media);
        StyleSheet sheet = engine.ComputeStyle();
        engine.Bind(sheet, css);
        // Only the first rule is examined. If binding did not produce a media rule there, the text
        // gave no media list, and null is returned.
        ICssMediaRule rule = sheet.Rules[0] as ICssMediaRule;
        if (rule == null)
        {
            return null;
        }
        return rule.Media;
    }
}

/// <summary>
/// Property definition of kind ReservedToken. It is not inherited, starts from Palette.Standard2,
/// and parses its values through the ValueParserBase defaults.
/// </summary>
internal sealed class ReservedTokenRule : ValueParserBase
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377695);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ReservedToken;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }
}

/// <summary>
/// Parses one recognised function token whose two arguments may come in either of two orders.
/// Either a value from stubParser is followed by one from safeResolver, or a keyword from
/// keywordParser is followed by a stubParser value. Every other token goes to the StubNode base.
/// </summary>
internal sealed class CompoundTokenParser : StubNode
{
    private StubNode stubParser = new StubNode();
    private ExceptionSafeResolver safeResolver = new ExceptionSafeResolver();
    private KeywordParser3 keywordParser = new KeywordParser3();

    public CompoundTokenParser()
    {
    }

    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
    {
        // Only tokens with kind code 41 are handled here. GetTitle gives the function name and
        // Invert gives the head of its argument chain.
        if (token.GetInt16() == 41)
        {
            string name = token.GetTitle().ToLowerInvariant();
            IMeasurement argument = token.Invert();
            List<CssValue3> values = new List<CssValue3>();
            // Only one decoded function name is recognised. For any other name, values stays empty
            // and the method returns null below instead of throwing.
            if (name == StringDecoder2.GetString(1580381967))
            {
                // The token right after the first argument must exist and carry kind code 0, or
                // the whole call is rejected with the exception built from the function title.
                if (argument.Floor() == null)
                {
                    throw PropertyHandlerBase.CreateString(token.GetTitle());
                }
                if (argument.Floor().GetInt16() != 0)
                {
                    throw PropertyHandlerBase.CreateString(token.GetTitle());
                }
                // The first argument is tried with stubParser. Success chooses the first order,
                // and the second argument must then resolve through safeResolver.
                CssValue3 first = stubParser.ComputeValue(argument, engine);
                if (first != null)
                {
                    values.Add(first);
                    // Moving to the separator makes argument.Floor() the token after it. For the
                    // chain A, sep, B, the second value is parsed from B.
                    argument = argument.Floor();
                    CssValue3 second = safeResolver.ComputeValue(argument.Floor(), engine);
                    if (second == null)
                    {
                        throw PropertyHandlerBase.CreateString(token.GetTitle());
                    }
                    values.Add(second);
                }
                else
                {
                    // The reversed order: a keyword first, then a stubParser value. Failure at
                    // either step throws rather than returning null.
                    first = keywordParser.ComputeValue(argument, engine);
                    if (first == null)
                    {
                        throw PropertyHandlerBase.CreateString(token.GetTitle());
                    }
                    values.Add(first);
                    argument = argument.Floor();
                    CssValue3 second = stubParser.ComputeValue(argument.Floor(), engine);
                    if (second == null)
                    {
                        throw PropertyHandlerBase.CreateString(token.GetTitle());
                    }
                    values.Add(second);
                }
                if (values.Count != 2)
                {
                    throw PropertyHandlerBase.CreateString(token.GetTitle());
                }
            }
            // A FunctionValue carries the lower-cased name and the parsed arguments in the order
            // they appeared.
            if (values != null && values.Count > 0)
            {
                return new FunctionValue(name, values.ToArray());
            }
            return null;
        }
        return base.ComputeValue(token, engine);
    }
}

/// <summary>
/// Mutable holder of one string. It is exposed to glyph-table consumers as a single property entry
/// and no config nodes.
/// </summary>
internal sealed class NamedTextValue : IGlyphTables
{
    private string text;

    internal NamedTextValue(string text)
    {
        this.text = text;
    }

    internal string GetTextValue()
    {
        return text;
    }

    internal void SetTextValue(string value)
    {
        text = value;
    }

    /// <summary>
    /// A new one-element array is built on every call from the current text under a fixed decoded
    /// key. A later SetTextValue therefore shows only in arrays built after it.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] entries = new PropertyEntry2[1];
        entries[0] = new PropertyEntry2(StringDecoder2.GetString(1580719538), text);
        return entries;
    }

    /// <summary>
    /// Always returns an empty array, never null.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}

/// <summary>
/// Maps ChoiceMode members to decoded names and back. Writing Unspecified gives null, while reading
/// accepts a separate decoded string for it.
/// </summary>
internal static class TokenKindConverter
{
    public static string ToTokenName(FrameSettings.ChoiceMode mode)
    {
        switch (mode)
        {
            case FrameSettings.ChoiceMode.Primary:
                return StringDecoder2.GetString(1580274446);
            case FrameSettings.ChoiceMode.Secondary:
                return StringDecoder2.GetString(1580718794);
            case FrameSettings.ChoiceMode.Unspecified:
                return null;
            // Any value outside the three named members, such as an integer cast to the enum,
            // throws ArgumentException.
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    /// <summary>
    /// Compares exactly and case-sensitively. Unmatched text, including null, returns false, and
    /// mode is set to Primary because an out parameter must be assigned.
    /// </summary>
    public static bool TryParseTokenKind(string text, out FrameSettings.ChoiceMode mode)
    {
        if (text == StringDecoder2.GetString(1580274446))
        {
            mode = FrameSettings.ChoiceMode.Primary;
            return true;
        }
        if (text == StringDecoder2.GetString(1580718794))
        {
            mode = FrameSettings.ChoiceMode.Secondary;
            return true;
        }
        if (text == StringDecoder2.GetString(1580666726))
        {
            mode = FrameSettings.ChoiceMode.Unspecified;
            return true;
        }
        mode = FrameSettings.ChoiceMode.Primary;
        return false;
    }

    /// <summary>
    /// The text is lower-cased with the current culture before comparing, so a null text throws
    /// NullReferenceException here rather than returning false.
    /// </summary>
    public static bool TryParseTokenKindIgnoreCase(string text, out FrameSettings.ChoiceMode mode)
    {
        string lower = text.ToLower();
        if (lower == StringDecoder2.GetString(1580274446))
        {
            mode = FrameSettings.ChoiceMode.Primary;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580718794))
        {
            mode = FrameSettings.ChoiceMode.Secondary;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            mode = FrameSettings.ChoiceMode.Unspecified;
            return true;
        }
        mode = FrameSettings.ChoiceMode.Primary;
        return false;
    }
}

/// <summary>
/// Same pattern as TokenKindConverter, for the four StreamMode members. Unspecified is again
/// written as null but read from its own decoded string.
/// </summary>
internal static class FormatKindConverter
{
    public static string ToFormatName(ImageStreamInfo.StreamMode mode)
    {
        switch (mode)
        {
            case ImageStreamInfo.StreamMode.Primary:
                return StringDecoder2.GetString(1580296776);
            case ImageStreamInfo.StreamMode.Secondary:
                return StringDecoder2.GetString(1580296798);
            case ImageStreamInfo.StreamMode.Tertiary:
                return StringDecoder2.GetString(1580410415);
            case ImageStreamInfo.StreamMode.Unspecified:
                return null;
            default:
                // Values outside the four named members throw ArgumentException.
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    /// <summary>
    /// Case-sensitive exact match. On no match it returns false and sets mode to Primary.
    /// </summary>
    public static bool TryParseFormatKind(string text, out ImageStreamInfo.StreamMode mode)
    {
        if (text == StringDecoder2.GetString(1580296776))
        {
            mode = ImageStreamInfo.StreamMode.Primary;
            return true;
        }
        if (text == StringDecoder2.GetString(1580296798))
        {
            mode = ImageStreamInfo.StreamMode.Secondary;
            return true;
        }
        if (text == StringDecoder2.GetString(1580410415))
        {
            mode = ImageStreamInfo.StreamMode.Tertiary;
            return true;
        }
        if (text == StringDecoder2.GetString(1580666726))
        {
            mode = ImageStreamInfo.StreamMode.Unspecified;
            return true;
        }
        mode = ImageStreamInfo.StreamMode.Primary;
        return false;
    }

    /// <summary>
    /// Lower-cases with the current culture first, so null text throws instead of returning false.
    /// </summary>
    public static bool TryParseFormatKindIgnoreCase(string text, out ImageStreamInfo.StreamMode mode)
    {
        string lower = text.ToLower();
        if (lower == StringDecoder2.GetString(1580296809))
        {
            mode = ImageStreamInfo.StreamMode.Primary;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580296831))
        {
            mode = ImageStreamInfo.StreamMode.Secondary;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580410415))
        {
            mode = ImageStreamInfo.StreamMode.Tertiary;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            mode = ImageStreamInfo.StreamMode.Unspecified;
            return true;
        }
        mode = ImageStreamInfo.StreamMode.Primary;
        return false;
    }
}

/// <summary>
/// Rule that collects document elements matching any of five decoded tag selectors. The base
/// constructor takes two decoded strings, and the title is a third.
/// </summary>
internal sealed class ElementSelectorRule : ProviderBase3, IRule
{
    public ElementSelectorRule() : base(StringDecoder2.GetString(1580490565), StringDecoder2.GetString(1580490591))
    {
        SetTitle(StringDecoder2.GetString(1580490598));
        SetTags(new string[]
        {
            StringDecoder2.GetString(1580490549),
            StringDecoder2.GetString(1580716436),
            StringDecoder2.GetString(1580670894),
            StringDecoder2.GetString(1580671350),
            StringDecoder2.GetString(1580671331)
        });
    }

    /// <summary>
    /// The tags are joined with a decoded separator into one selector list, so a single
    /// QuerySelectorAll call covers all of them. Each kept element is wrapped with this rule and
    /// its description.
    /// </summary>
    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        List<EncodingSource> result = new List<EncodingSource>();
        NodeList4 nodes = document.QuerySelectorAll(string.Join(StringDecoder2.GetString(1580704150), GetTags()));
        // The cast assumes every matched node is a DomElement; a node of any other type throws
        // InvalidCastException.
        foreach (DomElement element in ((IEnumerable<Node4>)nodes).Select(node => (DomElement)node))
        {
            // Elements with no element child are kept. Only elements whose first element child is
            // a heading are left out.
            if (element.FirstElementChild == null || !(element.FirstElementChild is HtmlHeadingElement))
            {
                result.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(element)));
            }
        }
        return result;
    }
}

/// <summary>
/// Per-thread cache of parsed font data. Entries are keyed by lower-cased invariant name and told
/// apart within a name by source name plus version.
/// </summary>
internal sealed class HashedFileIndex
{
    /// <summary>
    /// ThreadStatic gives each thread its own field, so each thread that calls GetInstance builds
    /// and keeps its own index.
    /// </summary>
    [ThreadStatic]
    private static HashedFileIndex instance;

    /// <summary>
    /// Each list may hold several entries with the same source name and version after
    /// AddEntryWithData. Lookups use the earliest of them.
    /// </summary>
    private Dictionary<string, List<HashedFileIndex.CacheEntry>> entries = new Dictionary<string, List<HashedFileIndex.CacheEntry>>();

    private HashedFileIndex()
    {
    }

    public static HashedFileIndex GetInstance()
    {
        if (instance == null)
        {
            instance = new HashedFileIndex();
        }
        return instance;
    }

    /// <summary>
    /// existed is false only when this call created the instance for the current thread.
    /// </summary>
    internal static HashedFileIndex GetInstanceTracked(out bool existed)
    {
        existed = true;
        if (instance == null)
        {
            instance = new HashedFileIndex();
            existed = false;
        }
        return instance;
    }

    /// <summary>
    /// The bytes are parsed with TrueTypeFontReader before anything is stored, so unreadable data
    /// fails before the index changes.
    /// </summary>
    public void AddEntry(string name, string sourceName, int version, byte[] fontData)
    {
        AddEntryWithData(name, sourceName, version, LoadData(name, fontData));
    }

    /// <summary>
    /// SHA-256 of the data read through a stream from its session. The stream is disposed when the
    /// hash is done.
    /// </summary>
    private static byte[] ComputeDataHash(ItemSettings data)
    {
        using (Stream stream = data.GetSession().OpenStream())
        {
            Sha256Hasher hasher = new Sha256Hasher();
            return hasher.ComputeHash(stream);
        }
    }

    /// <summary>
    /// The first entry under a name is stored without hashing. Later adds hash the new data and are
    /// skipped only when an entry with the same source name and version exists and has the same
    /// hash. Otherwise the entry is appended, even if that key pair is already present.
    /// </summary>
    internal void AddEntryWithData(string name, string sourceName, int version, ItemSettings data)
    {
        name = name.ToLower(CultureInfo.InvariantCulture);
        List<HashedFileIndex.CacheEntry> list = entries.ContainsKey(name) ? entries[name] : null;
        if (list == null)
        {
            List<HashedFileIndex.CacheEntry> newList = new List<HashedFileIndex.CacheEntry>();
            newList.Add(new HashedFileIndex.CacheEntry(data, version, sourceName));
            entries[name] = newList;
            return;
        }
        int index = FindIndex(list, sourceName, version);
        byte[] hash = ComputeDataHash(data);
        // MatchesHash computes and keeps the stored entry's hash if it was created without one, so
        // each entry is hashed at most once.
        if (index != -1 && list[index].MatchesHash(hash))
        {
            return;
        }
        list.Add(new HashedFileIndex.CacheEntry(data, version, sourceName, hash));
    }

    /// <summary>
    /// Overwrites the earliest entry with the same source name and version, or appends when there
    /// is none. Content is not compared, and the new entry carries no hash until one is needed.
    /// </summary>
    public void ReplaceEntry(string name, string sourceName, int version, byte[] fontData)
    {
        name = name.ToLower(CultureInfo.InvariantCulture);
        HashedFileIndex.CacheEntry entry = new HashedFileIndex.CacheEntry(LoadData(name, fontData), version, sourceName);
        List<HashedFileIndex.CacheEntry> list = entries.ContainsKey(name) ? entries[name] : null;
        if (list == null)
        {
            List<HashedFileIndex.CacheEntry> newList = new List<HashedFileIndex.CacheEntry>();
            newList.Add(entry);
            entries[name] = newList;
            return;
        }
        int index = FindIndex(list, sourceName, version);
        if (index != -1)
        {
            list[index] = entry;
        }
        else
        {
            list.Add(entry);
        }
    }

    private static ItemSettings LoadData(string name, byte[] fontData)
    {
        StreamSourceBase source = new ByteArrayStream(fontData);
        TrueTypeFontReader reader = new TrueTypeFontReader();
        return reader.Read3(source, name);
    }

    /// <summary>
    /// Linear scan returning the first entry whose source name (ordinal string equality) and
    /// version both match, or -1 when none does.
    /// </summary>
    private static int FindIndex(List<HashedFileIndex.CacheEntry> list, string sourceName, int version)
    {
        for (int i = 0; i < list.Count; i++)
        {
            HashedFileIndex.CacheEntry entry = list[i];
            if (entry.GetSourceName() == sourceName && entry.GetVersion() == version)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns null both when the name is unknown and when no entry has that source name and
    /// version.
    /// </summary>
    public ItemSettings FindEntryData(string name, string sourceName, int version)
    {
        name = name.ToLower(CultureInfo.InvariantCulture);
        List<HashedFileIndex.CacheEntry> list = entries.ContainsKey(name) ? entries[name] : null;
        if (list == null)
        {
            return null;
        }
        int index = FindIndex(list, sourceName, version);
        if (index != -1)
        {
            return list[index].GetData();
        }
        return null;
    }

    /// <summary>
    /// Scans every key for the lower-cased name, then filters entries by the ending of GetAuthor,
    /// compared case-insensitively with the current culture. An author with the first decoded
    /// suffix passes only for Regular, the second only for Bold, and the third or fourth only for
    /// Italic; authors with none of them pass for any style. Because style is tested with ==, a
    /// combined value such as Bold | Italic passes only the unsuffixed entries. Among the entries
    /// that pass, the first with matching source name and version is returned.
    /// </summary>
    internal ItemSettings FindEntryDataByStyle(string name, string sourceName, int version, FontStyle style)
    {
        name = name.ToLower(CultureInfo.InvariantCulture);
        foreach (KeyValuePair<string, List<HashedFileIndex.CacheEntry>> pair in entries)
        {
            if (!(pair.Key == name))
            {
                continue;
            }
            foreach (HashedFileIndex.CacheEntry entry in pair.Value)
            {
                if (!entry.GetData().GetAuthor().EndsWith(StringDecoder2.GetString(1580224499), StringComparison.CurrentCultureIgnoreCase) || style == FontStyle.Regular)
                {
                    if (!entry.GetData().GetAuthor().EndsWith(StringDecoder2.GetString(1580697670), StringComparison.CurrentCultureIgnoreCase) || style == FontStyle.Bold)
                    {
                        if (!entry.GetData().GetAuthor().EndsWith(StringDecoder2.GetString(1580697696), StringComparison.CurrentCultureIgnoreCase) && !entry.GetData().GetAuthor().EndsWith(StringDecoder2.GetString(1580711608), StringComparison.CurrentCultureIgnoreCase) || style == FontStyle.Italic)
                        {
                            if (entry.GetSourceName() == sourceName && entry.GetVersion() == version)
                            {
                                return entry.GetData();
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Empties this thread's index but keeps the instance.
    /// </summary>
    public void ClearEntries()
    {
        entries.Clear();
    }

    /// <summary>
    /// Clears the thread-static field of the calling thread, whichever object it is called on. The
    /// next GetInstance on that thread then builds a new, empty index.
    /// </summary>
    public void ResetInstance()
    {
        instance = null;
    }

    /// <summary>
    /// One cached item: parsed data, version, source name and an optional SHA-256 hash that is
    /// filled in on demand.
    /// </summary>
    private sealed class CacheEntry
    {
        private ItemSettings data;
        private int version;
        private string sourceName;
        private byte[] hash;

        public CacheEntry(ItemSettings data, int version, string sourceName)
        {
            this.data = data;
            this.version = version;
            this.sourceName = sourceName;
        }

        public CacheEntry(ItemSettings data, int version, string sourceName, byte[] hash) : this(data, version, sourceName)
        {
            this.hash = hash;
        }

        public ItemSettings GetData()
        {
            return data;
        }

        public int GetVersion()
        {
            return version;
        }

        public string GetSourceName()
        {
            return sourceName;
        }

        /// <summary>
        /// Computes and stores this entry's hash on first use. It then compares lengths and bytes
        /// in order and returns false at the first difference.
        /// </summary>
        internal bool MatchesHash(byte[] other)
        {
            if (hash == null)
            {
                using (Stream stream = data.GetSession().OpenStream())
                {
                    Sha256Hasher hasher = new Sha256Hasher();
                    hash = hasher.ComputeHash(stream);
                }
            }
            if (other.Length != hash.Length)
            {
                return false;
            }
            for (int i = 0; i < other.Length; i++)
            {
                if (other[i] != hash[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}

/// <summary>
/// Turns a one-based index into an evaluator from the context palette and hands it the host.
/// </summary>
internal sealed class IndexedResolver : HostedBase
{
    private int index;

    /// <summary>
    /// Never returns null, because CreateEvaluator falls back to a PassThroughNode. Receive is
    /// called on whichever evaluator was chosen.
    /// </summary>
    public EvaluatorBase Resolve(RenderContext6 context)
    {
        EvaluatorBase evaluator = CreateEvaluator(context);
        evaluator.Receive(GetHost());
        return evaluator;
    }

    private EvaluatorBase CreateEvaluator(RenderContext6 context)
    {
        EvaluatorBase evaluator = null;
        // 1 to 999 selects the regular range and 1001 upward the extended one. Index 5 gives
        // regular position 4 and 1003 gives extended position 2. Indexes 0, 1000 and negative
        // values fall through to the fallback.
        if (1 <= GetIndex() && GetIndex() <= 999)
        {
            evaluator = GetFromFirstRange(context.GetPalette());
        }
        else if (GetIndex() >= 1001)
        {
            evaluator = GetFromSecondRange(context.GetPalette());
        }
        // Also reached when the palette is null or has no evaluator at that position.
        if (evaluator == null)
        {
            evaluator = new PassThroughNode();
        }
        return evaluator;
    }

    private EvaluatorBase GetFromSecondRange(DataSource source)
    {
        if (source == null)
        {
            return null;
        }
        int position = GetIndex() - 1001;
        return source.GetExtendedEvaluator(position);
    }

    private EvaluatorBase GetFromFirstRange(DataSource source)
    {
        if (source == null)
        {
            return null;
        }
        int position = GetIndex() - 1;
        return source.GetEvaluator(position);
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }
}

/// <summary>
/// Property definition of kind Model, not inherited, with initial value Auto and fifteen registered
/// keywords.
/// </summary>
internal sealed class ModelRegistry : NamedValueParser
{
    private static readonly Registry2<CssValue3> keywords;

    /// <summary>
    /// Runs once for the type, so the single registry is shared by every instance.
    /// </summary>
    static ModelRegistry()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Auto);
        keywords.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.None);
        keywords.Add(StringDecoder2.GetString(1580411920), ValueCatalog.Palette.ModelKeyword1);
        keywords.Add(StringDecoder2.GetString(1580411939), ValueCatalog.Palette.ModelKeyword2);
        keywords.Add(StringDecoder2.GetString(1580411952), ValueCatalog.Palette.ModelKeyword3);
        keywords.Add(StringDecoder2.GetString(1580412099), ValueCatalog.Palette.ModelKeyword4);
        keywords.Add(StringDecoder2.GetString(1580718322), ValueCatalog.Palette.ModelKeyword5);
        keywords.Add(StringDecoder2.GetString(1580696434), ValueCatalog.Palette.ModelKeyword6);
        keywords.Add(StringDecoder2.GetString(1580457533), ValueCatalog.Palette.ModelKeyword7);
        keywords.Add(StringDecoder2.GetString(1580718625), ValueCatalog.Palette.ModelKeyword8);
        keywords.Add(StringDecoder2.GetString(1580668665), ValueCatalog.Palette.ModelKeyword9);
        keywords.Add(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.ModelKeyword10);
        keywords.Add(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.ModelKeyword11);
        keywords.Add(StringDecoder2.GetString(1580412091), ValueCatalog.Palette.ModelKeyword12);
        keywords.Add(StringDecoder2.GetString(1580412743), ValueCatalog.Palette.ModelKeyword13);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377625);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Model;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Auto;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    /// <summary>
    /// Auto is not kept as a keyword. It becomes the computed Base property value of the element,
    /// or of its parent at a Start boundary, or Base's initial value when there is no element. All
    /// other values go to the base resolver.
    /// </summary>
    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        if (value == ValueCatalog.Palette.Auto)
        {
            // With a Start boundary the parent is used. A root element with no parent therefore
            // ends at Base's initial value.
            if (element != null && boundary == TextBoundary.Start)
            {
                element = element.ParentElement;
            }
            if (element == null)
            {
                return engine.GetProperty(ValueKind2.Base).GetInitialValue();
            }
            // The lookup is made with TextBoundary.Unknown, so the boundary passed in affects only
            // which element is read.
            return engine.ComputeValue(element, TextBoundary.Unknown, engine.GetPropertyIndex(ValueKind2.Base));
        }
        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}

/// <summary>
/// Property definition of kind Value, not inherited, with initial value Normal and ten registered
/// keywords.
/// </summary>
internal sealed class ValueRegistry2 : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    static ValueRegistry2()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Normal);
        keywords.Add(StringDecoder2.GetString(1580664456), ValueCatalog.Palette.ValueKeyword1);
        keywords.Add(StringDecoder2.GetString(1580722214), ValueCatalog.Palette.ValueKeyword2);
        keywords.Add(StringDecoder2.GetString(1580722229), ValueCatalog.Palette.ValueKeyword3);
        keywords.Add(StringDecoder2.GetString(1580722376), ValueCatalog.Palette.ValueKeyword4);
        keywords.Add(StringDecoder2.GetString(1580722396), ValueCatalog.Palette.ValueKeyword5);
        keywords.Add(StringDecoder2.GetString(1580722387), ValueCatalog.Palette.ValueKeyword6);
        keywords.Add(StringDecoder2.GetString(1580722313), ValueCatalog.Palette.ValueKeyword7);
        keywords.Add(StringDecoder2.GetString(1580722406), ValueCatalog.Palette.ValueKeyword8);
        keywords.Add(StringDecoder2.GetString(1580722426), ValueCatalog.Palette.ValueKeyword9);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376855);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Value;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Normal;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}

/// <summary>
/// Property definition of kind Flag with three keywords. It uses the same decoded keys as
/// ModelRegistry for Auto and None. Unlike that registry it is inherited and leaves Auto
/// unresolved, because it has no ResolveValue override.
/// </summary>
internal sealed class FlagRegistry : NamedValueParser
{
    private static readonly Registry2<CssValue3> keywords;

    static FlagRegistry()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Auto);
        keywords.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.None);
        keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Normal);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379395);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Flag;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Auto;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}

/// <summary>
/// Property definition of kind Array, inherited, with initial value DefaultCount.
/// </summary>
internal sealed class ArrayRule : ValueParserBase
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580672209);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Array;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.DefaultCount;
    }

    /// <summary>
    /// Kind code 13 must hold an integer of at least 1: a count of 3 becomes CssLength3(3, 1), and
    /// 0 or a negative count throws the exception that CharUtils.DuplicateName builds from the key
    /// name. Kind code 66 is passed to CssValue2.ParseValue. Any other kind throws InvalidValue
    /// with that kind.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
    {
        short kind = token.GetInt16();
        if (kind == 13)
        {
            int count = token.GetInt32();
            if (count < 1)
            {
                throw CharUtils.DuplicateName(GetKeyName());
            }
            return new CssLength3(count, 1);
        }
        if (kind == 66)
        {
            return CssValue2.ParseValue(token);
        }
        throw CharUtils.InvalidValue(token.GetInt16());
    }
}
