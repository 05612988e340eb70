/*
 * ResourceLoader2 forwards nearly every member to the invoker from
 * EmbeddedResourceLoader.GetInstance(), passing the stream from GetResourceStream(), a string key
 * and an argument array; calls that return a value go through hdvb and are cast, void calls go
 * through hdke. Its static constructor makes one such call before any member runs, and the
 * instance constructor fills isLoaded, Config and Items through a ref-style write-back.
 * CharacterClassTable supplies a fixed, ordered table that assigns code points a class, optional
 * replacement code points and an optional mode. ClauseEmitter writes one value to a ClauseWriter
 * and copies its state into clones, and LinkProvider turns matching link elements of a container
 * into results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader2
{
    /// <summary>
    /// Filled only through the constructor's call to Initialize, which passes it by ref together
    /// with Config and Items.
    /// </summary>
    private bool isLoaded;
    internal static bool Initialized;
    internal static readonly Dictionary<string, ResourceEntry> Registry;
    internal string[] Paths;
    internal string RootPath;
    internal DateTime StartedAt;
    internal DateTime ExpiresAt;
    internal SettingsSet Config;
    internal List<ResourceEntry> Items;
    /// <summary>
    /// Set only by SetInstance and read only by GetInstance; the constructor does not store the new
    /// object here, so it stays null until SetInstance is called.
    /// </summary>
    private static ResourceLoader2 instance;
    internal static ItemList<String> CachedNames;
    internal static ItemList<String> CachedValues;
    internal static readonly KeyPair[] KeyPairs;

    /// <summary>
    /// Delegates to Initialize, so after construction these three fields hold whatever the invoked
    /// routine wrote back, even if that routine threw partway.
    /// </summary>
    public ResourceLoader2()
    {
        Initialize(ref isLoaded, ref Config, ref Items);
    }

    /// <summary>
    /// Runs once, before the first static member access or instance creation; an exception thrown
    /// by this call surfaces as TypeInitializationException, and the type cannot be used for the
    /// rest of the application domain.
    /// </summary>
    static ResourceLoader2()
    {
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "%XWJGIsuh!", null);
    }

    /// <summary>
    /// Instance members put this first in the argument array so the invoked routine can act on this
    /// object; static members such as InitializeDefaults send only their own parameters or null.
    /// </summary>
    internal void LoadResource(String name, Assembly assembly, Boolean flag)
    {
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "<dT+:Isugr", new object[] { this, name, assembly, flag });
    }

    internal void LoadResourceFromAssembly(String name, Assembly assembly)
    {
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "?[-j@IsufE", new object[] { this, name, assembly });
    }

    internal static void InitializeDefaults()
    {
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "SU5X,Isuh#", null);
    }

    /// <summary>
    /// The object returned by hdvb is cast to Stream, so a null result comes back as null, while a
    /// result of another type throws InvalidCastException here rather than in the caller.
    /// </summary>
    private static Stream OpenStream(String name, Assembly assembly)
    {
        return (Stream)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "96b`,IsueI", new object[] { name, assembly });
    }

    internal void InitializeFromStream(Stream stream)
    {
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "5BqHuIsug_", new object[] { this, stream });
    }

    internal static SettingsSet LoadConfig()
    {
        return (SettingsSet)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "LO\"/iIsufq", null);
    }

    internal static SettingsSet LoadDefaultConfig()
    {
        return (SettingsSet)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "N-T\\nIsuf/", null);
    }

    internal static SettingsSet LoadConfigFor(ResourceEntry entry)
    {
        return (SettingsSet)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "SU#L*Isuek", new object[] { entry });
    }

    /// <summary>
    /// The (bool) cast unboxes the result, so a null return from hdvb throws NullReferenceException
    /// instead of giving false; the same holds for IsMatch, IsMatchWithOptions, VerifySignature,
    /// IsKnown and IsValid.
    /// </summary>
    internal Boolean ValidateStream(Stream stream)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "LO\"/iIsuh5", new object[] { this, stream });
    }

    internal static String ResolvePath(String path)
    {
        return (string)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "@!R$BIsugf", new object[] { path });
    }

    internal static Boolean IsMatch(string value, string pattern)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "`d)iSIsugU", new object[] { value, pattern });
    }

    internal static Boolean IsMatchWithOptions(string value, string pattern, LoadOptions2 options)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "*I2pTIsug.", new object[] { value, pattern, options });
    }

    internal static Boolean VerifySignature(Byte[] data, Byte[] signature, String name)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), ":O.51Isufu", new object[] { data, signature, name });
    }

    /// <summary>
    /// Takes the same three values as LoadResource but is static and returns the stream, so it
    /// carries no instance in its argument array.
    /// </summary>
    private static Stream OpenResourceStream(String name, Assembly assembly, Boolean flag)
    {
        return (Stream)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "C4:GQIsuf]", new object[] { name, assembly, flag });
    }

    private static String GetResourceName(String name, Assembly assembly)
    {
        return (String)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "NIH.tIsufM", new object[] { name, assembly });
    }

    private static String GetAssemblyName(Assembly assembly)
    {
        return (String)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "97D/2IsufA", new object[] { assembly });
    }

    private static Stream GetManifestStream(Assembly assembly, String name)
    {
        return (Stream)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "G(+^]Isuf6", new object[] { assembly, name });
    }

    private static Stream OpenFile(String path)
    {
        return (Stream)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "k'hT#Isuf(", new object[] { path });
    }

    internal static ItemList<String> LoadStringList(String name, LoadOptions2 options)
    {
        return (ItemList<String>)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "W.'#:Isuf\"", new object[] { name, options });
    }

    private static XmlNodeList SelectNodes(String xpath)
    {
        return (XmlNodeList)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "?%.'DIsuee", new object[] { xpath });
    }

    internal static LoadOptions2 ParseDocument(String text)
    {
        return (LoadOptions2)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "+b\"]]Isue]", new object[] { text });
    }

    private static Boolean IsKnown(String name)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "?%.'DIsueJ", new object[] { name });
    }

    private static Boolean IsValid(String name)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "gjXNnIsuhF", new object[] { name });
    }

    /// <summary>
    /// Returns the last value given to SetInstance, or null if none was set; there is no locking,
    /// so concurrent set and get see no ordering guarantee.
    /// </summary>
    private static ResourceLoader2 GetInstance()
    {
        return instance;
    }

    internal static void SetInstance(ResourceLoader2 loader)
    {
        instance = loader;
    }

    /// <summary>
    /// Values passed by ref cannot travel through an object[] directly, so they are boxed into
    /// args, the invoked routine may replace the array elements, and the finally block copies them
    /// back into the caller's variables.
    /// </summary>
    private static void Initialize(ref bool loaded, ref SettingsSet config, ref List<ResourceEntry> items)
    {
        // The positions here must match the indices read back below: 0 is the flag, 1 the settings
        // and 2 the list; reordering one side without the other would cast the wrong element.
        object[] args = new object[] { loaded, config, items };
        ResourceInvoker invoker = EmbeddedResourceLoader.GetInstance();
        Stream stream = EmbeddedResourceLoader.GetResourceStream();
        try
        {
            invoker.hdke(stream, "%=<AFIsuh-", args);
        }
        finally
        {
            // Runs on success and on exception, so fields receive any values stored before a
            // failure; the (bool) unbox throws if element 0 was set to null.
            loaded = (bool)args[0];
            config = (SettingsSet)args[1];
            items = (List<ResourceEntry>)args[2];
        }
    }

    /// <summary>
    /// Immutable pair of strings, assigned only in the constructor because both fields are
    /// readonly.
    /// </summary>
    internal struct KeyPair
    {
        internal readonly string Key;
        internal readonly string Value;

        internal KeyPair(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}

/// <summary>
/// Holds no fields of its own; output and cloning rely on the base-class members cvhm and cvhl.
/// </summary>
internal sealed class ClauseEmitter : EmitterBase
{
    public override void Write(ClauseWriter writer)
    {
        // Passes the result of cvhm() straight to writer.atkc, so what is written depends entirely
        // on the base-class state at the time of the call.
        writer.atkc(cvhm());
    }

    /// <summary>
    /// Creates a fresh instance and hands it to cvhl, which receives the new object as its copy
    /// target; the result is typed as EmitterBase but is always a ClauseEmitter.
    /// </summary>
    public override EmitterBase Clone()
    {
        ClauseEmitter m = new ClauseEmitter();
        cvhl(m);
        return m;
    }
}

/// <summary>
/// Each entry covers either one code point or a range whose bounds are inclusive: every range ends
/// one before the next entry starts, so the table runs from 0xFFC7 to 0x10403 in ascending order
/// with no gaps or overlaps.
/// </summary>
internal sealed class CharacterClassTable : TableBase2<CharacterClassTable>
{
    /// <summary>
    /// Adjacent entries with the same class are still kept apart, for example 0x10140–0x1018A,
    /// 0x1018B–0x1018C and 0x1018D–0x1018E are all Valid with Mode.Nv8, so a lookup cannot assume
    /// neighbouring entries differ.
    /// </summary>
    protected override RangeEntry[] BuildRangeTable()
    {
        // Mapped entries replace a code point with the listed ones, e.g. 0xFFE0 maps to 0xA2 and
        // 0xFFCA to 0x1167; 0xFFE3 is the one DisallowedStd3Mapped entry and maps to two code
        // points, 0x20 then 0x304; Disallowed and Valid entries carry no replacement.
        return new RangeEntry[]
        {
new RangeEntry(new SingleCode(0xffc7), CharClass.Mapped, new int[] { 0x1166 }),
new RangeEntry(new CodeRange(0xffc8, 0xffc9), CharClass.Disallowed),
new RangeEntry(new SingleCode(0xffca), CharClass.Mapped, new int[] { 0x1167 }),
new RangeEntry(new SingleCode(0xffcb), CharClass.Mapped, new int[] { 0x1168 }),
new RangeEntry(new SingleCode(0xffcc), CharClass.Mapped, new int[] { 0x1169 }),
new RangeEntry(new SingleCode(0xffcd), CharClass.Mapped, new int[] { 0x116a }),
new RangeEntry(new SingleCode(0xffce), CharClass.Mapped, new int[] { 0x116b }),
new RangeEntry(new SingleCode(0xffcf), CharClass.Mapped, new int[] { 0x116c }),
new RangeEntry(new CodeRange(0xffd0, 0xffd1), CharClass.Disallowed),
new RangeEntry(new SingleCode(0xffd2), CharClass.Mapped, new int[] { 0x116d }),
new RangeEntry(new SingleCode(0xffd3), CharClass.Mapped, new int[] { 0x116e }),
new RangeEntry(new SingleCode(0xffd4), CharClass.Mapped, new int[] { 0x116f }),
new RangeEntry(new SingleCode(0xffd5), CharClass.Mapped, new int[] { 0x1170 }),
new RangeEntry(new SingleCode(0xffd6), CharClass.Mapped, new int[] { 0x1171 }),
new RangeEntry(new SingleCode(0xffd7), CharClass.Mapped, new int[] { 0x1172 }),
new RangeEntry(new CodeRange(0xffd8, 0xffd9), CharClass.Disallowed),
new RangeEntry(new SingleCode(0xffda), CharClass.Mapped, new int[] { 0x1173 }),
new RangeEntry(new SingleCode(0xffdb), CharClass.Mapped, new int[] { 0x1174 }),
new RangeEntry(new SingleCode(0xffdc), CharClass.Mapped, new int[] { 0x1175 }),
new RangeEntry(new CodeRange(0xffdd, 0xffdf), CharClass.Disallowed),
new RangeEntry(new SingleCode(0xffe0), CharClass.Mapped, new int[] { 0xa2 }),
new RangeEntry(new SingleCode(0xffe1), CharClass.Mapped, new int[] { 0xa3 }),
new RangeEntry(new SingleCode(0xffe2), CharClass.Mapped, new int[] { 0xac }),
new RangeEntry(new SingleCode(0xffe3), CharClass.DisallowedStd3Mapped, new int[] { 0x20, 0x304 }),
new RangeEntry(new SingleCode(0xffe4), CharClass.Mapped, new int[] { 0xa6 }),
new RangeEntry(new SingleCode(0xffe5), CharClass.Mapped, new int[] { 0xa5 }),
new RangeEntry(new SingleCode(0xffe6), CharClass.Mapped, new int[] { 0x20a9 }),
new RangeEntry(new SingleCode(0xffe7), CharClass.Disallowed),
new RangeEntry(new SingleCode(0xffe8), CharClass.Mapped, new int[] { 0x2502 }),
new RangeEntry(new SingleCode(0xffe9), CharClass.Mapped, new int[] { 0x2190 }),
new RangeEntry(new SingleCode(0xffea), CharClass.Mapped, new int[] { 0x2191 }),
new RangeEntry(new SingleCode(0xffeb), CharClass.Mapped, new int[] { 0x2192 }),
new RangeEntry(new SingleCode(0xffec), CharClass.Mapped, new int[] { 0x2193 }),
new RangeEntry(new SingleCode(0xffed), CharClass.Mapped, new int[] { 0x25a0 }),
new RangeEntry(new SingleCode(0xffee), CharClass.Mapped, new int[] { 0x25cb }),
new RangeEntry(new CodeRange(0xffef, 0xfff8), CharClass.Disallowed),
new RangeEntry(new CodeRange(0xfff9, 0xfffb), CharClass.Disallowed),
new RangeEntry(new SingleCode(0xfffc), CharClass.Disallowed),
new RangeEntry(new SingleCode(0xfffd), CharClass.Disallowed),
new RangeEntry(new CodeRange(0xfffe, 0xffff), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10000, 0x1000b), CharClass.Valid),
new RangeEntry(new SingleCode(0x1000c), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x1000d, 0x10026), CharClass.Valid),
new RangeEntry(new SingleCode(0x10027), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10028, 0x1003a), CharClass.Valid),
new RangeEntry(new SingleCode(0x1003b), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x1003c, 0x1003d), CharClass.Valid),
new RangeEntry(new SingleCode(0x1003e), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x1003f, 0x1004d), CharClass.Valid),
new RangeEntry(new CodeRange(0x1004e, 0x1004f), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10050, 0x1005d), CharClass.Valid),
new RangeEntry(new CodeRange(0x1005e, 0x1007f), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10080, 0x100fa), CharClass.Valid),
new RangeEntry(new CodeRange(0x100fb, 0x100ff), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10100, 0x10102), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x10103, 0x10106), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10107, 0x10133), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x10134, 0x10136), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10137, 0x1013f), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x10140, 0x1018a), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x1018b, 0x1018c), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x1018d, 0x1018e), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new SingleCode(0x1018f), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10190, 0x1019b), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x1019c, 0x1019f), CharClass.Disallowed),
new RangeEntry(new SingleCode(0x101a0), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x101a1, 0x101cf), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x101d0, 0x101fc), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new SingleCode(0x101fd), CharClass.Valid),
new RangeEntry(new CodeRange(0x101fe, 0x1027f), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10280, 0x1029c), CharClass.Valid),
new RangeEntry(new CodeRange(0x1029d, 0x1029f), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x102a0, 0x102d0), CharClass.Valid),
new RangeEntry(new CodeRange(0x102d1, 0x102df), CharClass.Disallowed),
new RangeEntry(new SingleCode(0x102e0), CharClass.Valid),
new RangeEntry(new CodeRange(0x102e1, 0x102fb), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x102fc, 0x102ff), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10300, 0x1031e), CharClass.Valid),
new RangeEntry(new SingleCode(0x1031f), CharClass.Valid),
new RangeEntry(new CodeRange(0x10320, 0x10323), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x10324, 0x1032f), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10330, 0x10340), CharClass.Valid),
new RangeEntry(new SingleCode(0x10341), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x10342, 0x10349), CharClass.Valid),
new RangeEntry(new SingleCode(0x1034a), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x1034b, 0x1034f), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10350, 0x1037a), CharClass.Valid),
new RangeEntry(new CodeRange(0x1037b, 0x1037f), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x10380, 0x1039d), CharClass.Valid),
new RangeEntry(new SingleCode(0x1039e), CharClass.Disallowed),
new RangeEntry(new SingleCode(0x1039f), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x103a0, 0x103c3), CharClass.Valid),
new RangeEntry(new CodeRange(0x103c4, 0x103c7), CharClass.Disallowed),
new RangeEntry(new CodeRange(0x103c8, 0x103cf), CharClass.Valid),
new RangeEntry(new CodeRange(0x103d0, 0x103d5), CharClass.Valid, new Mode?(Mode.Nv8)),
new RangeEntry(new CodeRange(0x103d6, 0x103ff), CharClass.Disallowed),
new RangeEntry(new SingleCode(0x10400), CharClass.Mapped, new int[] { 0x10428 }),
new RangeEntry(new SingleCode(0x10401), CharClass.Mapped, new int[] { 0x10429 }),
new RangeEntry(new SingleCode(0x10402), CharClass.Mapped, new int[] { 0x1042a }),
new RangeEntry(new SingleCode(0x10403), CharClass.Mapped, new int[] { 0x1042b })
        };
    }
}

/// <summary>
/// Exposes GetItems for a single element and CollectItems for a whole container; both build fresh
/// lists on every call.
/// </summary>
internal sealed class LinkProvider : ProviderBase, IItemSource2, IItemSource
{
    /// <summary>
    /// Passes two strings from StringTable to the base constructor, then gives a third to aogu and
    /// a one-element array holding a fourth to cupt.
    /// </summary>
    public LinkProvider() : base(StringTable.agcb(1670913578), StringTable.agcb(1670913568))
    {
        aogu(StringTable.agcb(1670913591));
        cupt(new string[] { StringTable.agcb(1671022004) });
    }

    /// <summary>
    /// Returns an empty list when linkElement is not a LinkItem, including when it is null, because
    /// the as cast yields null; otherwise it adds at most one result.
    /// </summary>
    public IList<IColorInfo> GetItems(Link3 linkElement, Boolean ignoreErrors)
    {
        List<IColorInfo> links = new List<IColorInfo>();
        LinkItem linkItem = linkElement as LinkItem;
        if (linkItem != null)
        {
            // Fetched before the condition is tested, so this lookup runs even when the Href check
            // alone would decide the result.
            FieldList fields = linkItem.__nd6dddd458e110a5086e5e838(StringTable.agcb(1671125240));
            IEnumerable<Field3> styles = fields.Cast<Field3>();
            // A result is added when ceqe holds for Href, or when it holds for Title, TextContent
            // and the debg value of every field; All returns true on an empty list, so with no
            // fields only Title and TextContent count. Cast<Field3> is lazy and throws
            // InvalidCastException only while All enumerates a field that is not a Field3.
            if (TextUtils.ceqe(linkItem.Href) ||
                (TextUtils.ceqe(linkItem.Title) &&
                TextUtils.ceqe(linkItem.TextContent) &&
                    styles.All(r => TextUtils.ceqe(r.debg(StringTable.agcb(1671076661))))))
                links.Add(ResultFactory.elag(ignoreErrors, new ItemWrapper(linkItem), aogv()));
        }
        return links;
    }

    /// <summary>
    /// Unlike GetItems, which skips elements that are not LinkItem, the Cast&lt;Link3&gt; here
    /// throws InvalidCastException on the first node that is not a Link3, ending the whole
    /// collection.
    /// </summary>
    internal override IList<ItemResult> CollectItems(Container container)
    {
        List<ItemResult> results = new List<ItemResult>();
        FieldList nodes = container.__nd6dddd458e110a5086e5e838(StringTable.agcb(1670913732));
        foreach (Link3 link in nodes.Cast<Link3>())
        {
            // cupu() is read once per link and passed as the ignoreErrors flag; each returned item
            // is wrapped with this provider as its source.
            foreach (IColorInfo item in GetItems(link, cupu()))
            {
                results.Add(new ItemResult(this, item));
            }
        }
        return results;
    }
}
