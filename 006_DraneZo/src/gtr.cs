/*
 * Holds several small, separate helpers. ExtensionDescriptor describes one non-inherited value
 * kind with two allowed values. StringTable3 looks names up in two lazily built tables. Edition is
 * a fixed set of licence tiers, each with a display name, a description and a rank.
 * WildcardMatchRule picks between a candidate and a fallback key. ProductInfo, PluginManifest and
 * ActivationInfo hold product, plugin and activation data, and the latter two can be read from XML
 * nodes. Apart from each type's own static fields, none of these types shares state with the
 * others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class ExtensionDescriptor : NamedValueParser
{
    private static Registry2<CssValue3> values;

    /// <summary>
    /// Fills the allowed-value registry once, when the type is first used. It holds exactly two
    /// entries, and the first one is also the value GetInitialValue returns.
    /// </summary>
    static ExtensionDescriptor()
    {
        values = new Registry2<CssValue3>();
        values.Add(StringDecoder2.GetString(1580726051), ValueCatalog.Palette.DefaultValue);
        values.Add(StringDecoder2.GetString(1580566122), ValueCatalog.Palette.AlternateValue);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580724690);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Extension;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.DefaultValue;
    }
    public override Registry2<CssValue3> GetValues()
    {
        return values;
    }
}
/// <summary>
/// Translates names in two directions, and any name not found in the relevant table is returned
/// unchanged rather than rejected.
/// </summary>
internal static class StringTable3
{
    /// <summary>
    /// Null until the first Translate call builds it; the two tables are built independently, so
    /// one can exist while the other is still null.
    /// </summary>
    private static Dictionary<string, string> forwardMap;
    private static Dictionary<string, string> reverseMap;
    private static object syncRoot = new object();
    public static string Translate(string name)
    {
        // Double-checked locking: the second null test inside the lock stops two threads from both
        // building the table. If building throws, the field stays null and the next call tries
        // again.
        if (forwardMap == null)
        {
            lock (syncRoot)
            {
                if (forwardMap == null)
                {
                    forwardMap = BuildForwardMap();
                }
            }
        }
        // Unknown names fall through unchanged, so callers always get a non-null string back when
        // they pass one in.
        if (forwardMap.ContainsKey(name))
        {
            return forwardMap[name];
        }
        return name;
    }
    public static string TranslateReverse(string name)
    {
        // Follows the same lazy pattern as Translate and uses the same lock object, so building
        // one table briefly blocks the other table from being built.
        if (reverseMap == null)
        {
            lock (syncRoot)
            {
                if (reverseMap == null)
                {
                    reverseMap = BuildReverseMap();
                }
            }
        }
        if (reverseMap.ContainsKey(name))
        {
            return reverseMap[name];
        }
        return name;
    }
    /// <summary>
    /// Adding a key twice would make the collection initializer throw when the table is first
    /// built, so each key added here must be distinct.
    /// </summary>
    private static Dictionary<string, string> BuildForwardMap()
    {
        return new Dictionary<string, string> {
            { StringDecoder2.GetString(1580320391), StringDecoder2.GetString(1580320404) },
            { StringDecoder2.GetString(1580320421), StringDecoder2.GetString(1580320439) },
            { StringDecoder2.GetString(1580319041), StringDecoder2.GetString(1580319058) },
            { StringDecoder2.GetString(1580319103), StringDecoder2.GetString(1580318984) },
            { StringDecoder2.GetString(1580318997), StringDecoder2.GetString(1580374441) },
            { StringDecoder2.GetString(1580319009), StringDecoder2.GetString(1580374453) },
            { StringDecoder2.GetString(1580319182), StringDecoder2.GetString(1580374082) },
            { StringDecoder2.GetString(1580319199), StringDecoder2.GetString(1580374116) },
            { StringDecoder2.GetString(1580319213), StringDecoder2.GetString(1580374138) },
            { StringDecoder2.GetString(1580319225), StringDecoder2.GetString(1580374022) },
            { StringDecoder2.GetString(1580319107), StringDecoder2.GetString(1580374056) },
            { StringDecoder2.GetString(1580319149), StringDecoder2.GetString(1580374074) },
            { StringDecoder2.GetString(1580319162), StringDecoder2.GetString(1580374211) },
            { StringDecoder2.GetString(1580318786), StringDecoder2.GetString(1580374251) },
            { StringDecoder2.GetString(1580318826), StringDecoder2.GetString(1580374259) },
            { StringDecoder2.GetString(1580318833), StringDecoder2.GetString(1580374174) },
            { StringDecoder2.GetString(1580318722), StringDecoder2.GetString(1580374187) },
            { StringDecoder2.GetString(1580318736), StringDecoder2.GetString(1580374201) },
            { StringDecoder2.GetString(1580318758), StringDecoder2.GetString(1580374863) },
            { StringDecoder2.GetString(1580318772), StringDecoder2.GetString(1580374877) },
            { StringDecoder2.GetString(1580318922), StringDecoder2.GetString(1580374867) },
            { StringDecoder2.GetString(1580318936), StringDecoder2.GetString(1580374881) },
            { StringDecoder2.GetString(1580318951), StringDecoder2.GetString(1580374796) },
            { StringDecoder2.GetString(1580318965), StringDecoder2.GetString(1580374786) },
            { StringDecoder2.GetString(1580318859), StringDecoder2.GetString(1580374800) },
            { StringDecoder2.GetString(1580318869), StringDecoder2.GetString(1580374818) },
            { StringDecoder2.GetString(1580318886), StringDecoder2.GetString(1580374991) },
            { StringDecoder2.GetString(1580318903), StringDecoder2.GetString(1580375004) },
            { StringDecoder2.GetString(1580319552), StringDecoder2.GetString(1580375017) },
            { StringDecoder2.GetString(1580319595), StringDecoder2.GetString(1580375024) },
            { StringDecoder2.GetString(1580319605), StringDecoder2.GetString(1580374914) },
            { StringDecoder2.GetString(1580319496), StringDecoder2.GetString(1580374929) },
            { StringDecoder2.GetString(1580319509), StringDecoder2.GetString(1580374946) },
            { StringDecoder2.GetString(1580319521), StringDecoder2.GetString(1580319542) },
            { StringDecoder2.GetString(1580319687), StringDecoder2.GetString(1580374606) },
            { StringDecoder2.GetString(1580319698), StringDecoder2.GetString(1580374633) },
            { StringDecoder2.GetString(1580319737), StringDecoder2.GetString(1580374410) } };
    }
    /// <summary>
    /// The reverse table is not derived from the forward table. It is a separate list of pairs, and
    /// only one pair appears in both tables with the same arguments, so a forward lookup followed
    /// by a reverse lookup does not generally round-trip.
    /// </summary>
    private static Dictionary<string, string> BuildReverseMap()
    {
        return new Dictionary<string, string> {
            { StringDecoder2.GetString(1580319630), StringDecoder2.GetString(1580440896) },
            { StringDecoder2.GetString(1580319642), StringDecoder2.GetString(1580319654) },
            { StringDecoder2.GetString(1580319666), StringDecoder2.GetString(1580349972) },
            { StringDecoder2.GetString(1580319326), StringDecoder2.GetString(1580319336) },
            { StringDecoder2.GetString(1580319354), StringDecoder2.GetString(1580319243) },
            { StringDecoder2.GetString(1580319256), StringDecoder2.GetString(1580387202) },
            { StringDecoder2.GetString(1580319268), StringDecoder2.GetString(1580319436) },
            { StringDecoder2.GetString(1580319444), StringDecoder2.GetString(1580319485) },
            { StringDecoder2.GetString(1580319370), StringDecoder2.GetString(1580388951) },
            { StringDecoder2.GetString(1580319376), StringDecoder2.GetString(1580389369) },
            { StringDecoder2.GetString(1580319393), StringDecoder2.GetString(1580322113) },
            { StringDecoder2.GetString(1580322145), StringDecoder2.GetString(1580336237) },
            { StringDecoder2.GetString(1580322161), StringDecoder2.GetString(1580392303) },
            { StringDecoder2.GetString(1580319521), StringDecoder2.GetString(1580319542) },
            { StringDecoder2.GetString(1580322051), StringDecoder2.GetString(1580392060) },
            { StringDecoder2.GetString(1580322091), StringDecoder2.GetString(1580392016) },
            { StringDecoder2.GetString(1580322103), StringDecoder2.GetString(1580389153) },
            { StringDecoder2.GetString(1580322240), StringDecoder2.GetString(1580336562) },
            { StringDecoder2.GetString(1580322281), StringDecoder2.GetString(1580322297) },
            { StringDecoder2.GetString(1580322185), StringDecoder2.GetString(1580322200) },
            { StringDecoder2.GetString(1580322219), StringDecoder2.GetString(1580322232) },
            { StringDecoder2.GetString(1580321865), StringDecoder2.GetString(1580345579) },
            { StringDecoder2.GetString(1580321882), StringDecoder2.GetString(1580391840) },
            { StringDecoder2.GetString(1580321890), StringDecoder2.GetString(1580391210) },
            { StringDecoder2.GetString(1580321807), StringDecoder2.GetString(1580391182) },
            { StringDecoder2.GetString(1580321817), StringDecoder2.GetString(1580391192) },
            { StringDecoder2.GetString(1580321835), StringDecoder2.GetString(1580391333) },
            { StringDecoder2.GetString(1580321840), StringDecoder2.GetString(1580391317) },
            { StringDecoder2.GetString(1580321984), StringDecoder2.GetString(1580391609) },
            { StringDecoder2.GetString(1580322003), StringDecoder2.GetString(1580392196) },
            { StringDecoder2.GetString(1580322018), StringDecoder2.GetString(1580344218) },
            { StringDecoder2.GetString(1580321924), StringDecoder2.GetString(1580344252) },
            { StringDecoder2.GetString(1580321965), StringDecoder2.GetString(1580344201) },
            { StringDecoder2.GetString(1580321982), StringDecoder2.GetString(1580391920) },
            { StringDecoder2.GetString(1580322638), StringDecoder2.GetString(1580391808) },
            { StringDecoder2.GetString(1580322654), StringDecoder2.GetString(1580391824) },
            { StringDecoder2.GetString(1580322670), StringDecoder2.GetString(1580389310) },
            { StringDecoder2.GetString(1580322682), StringDecoder2.GetString(1580391755) },
            { StringDecoder2.GetString(1580322588), StringDecoder2.GetString(1580392313) },
            { StringDecoder2.GetString(1580322603), StringDecoder2.GetString(1580391264) },
            { StringDecoder2.GetString(1580322620), StringDecoder2.GetString(1580391285) },
            { StringDecoder2.GetString(1580322609), StringDecoder2.GetString(1580322755) },
            { StringDecoder2.GetString(1580322797), StringDecoder2.GetString(1580322813) },
            { StringDecoder2.GetString(1580322701), StringDecoder2.GetString(1580387160) },
            { StringDecoder2.GetString(1580322708), StringDecoder2.GetString(1580386483) },
            { StringDecoder2.GetString(1580322749), StringDecoder2.GetString(1580391874) },
            { StringDecoder2.GetString(1580322378), StringDecoder2.GetString(1580391915) },
            { StringDecoder2.GetString(1580322387), StringDecoder2.GetString(1580391940) },
            { StringDecoder2.GetString(1580322428), StringDecoder2.GetString(1580345906) },
            { StringDecoder2.GetString(1580322318), StringDecoder2.GetString(1580336259) },
            { StringDecoder2.GetString(1580322331), StringDecoder2.GetString(1580392285) },
            { StringDecoder2.GetString(1580322341), StringDecoder2.GetString(1580388938) },
            { StringDecoder2.GetString(1580322358), StringDecoder2.GetString(1580387171) },
            { StringDecoder2.GetString(1580322525), StringDecoder2.GetString(1580389804) },
            { StringDecoder2.GetString(1580322543), StringDecoder2.GetString(1580389333) },
            { StringDecoder2.GetString(1580322557), StringDecoder2.GetString(1580389355) },
            { StringDecoder2.GetString(1580322547), StringDecoder2.GetString(1580345560) },
            { StringDecoder2.GetString(1580322434), StringDecoder2.GetString(1580391376) },
            { StringDecoder2.GetString(1580322448), StringDecoder2.GetString(1580348422) },
            { StringDecoder2.GetString(1580322467), StringDecoder2.GetString(1580389079) },
            { StringDecoder2.GetString(1580321096), StringDecoder2.GetString(1580389116) },
            { StringDecoder2.GetString(1580321105), StringDecoder2.GetString(1580347319) } };
    }
}
/// <summary>
/// Its only change from the base emitter is a fixed repeat count of 3.
/// </summary>
internal sealed class StaticIdProvider : NodeEmitterBase
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override int GetRepeatCount()
    {
        return 3;
    }
}
/// <summary>
/// The private constructor means the five static instances below are the only Edition objects, so
/// reference comparison is enough to tell tiers apart.
/// </summary>
internal sealed class Edition
{
    private readonly string displayName;
    private readonly string description;
    /// <summary>
    /// Basic and Trial share rank 1, Pro has 3, Ultimate has 4 and Unlicensed has 0, so a rank
    /// comparison cannot tell Basic from Trial.
    /// </summary>
    private readonly int rank;

    private Edition(string displayName, string description, int rank)
    {
        this.displayName = displayName;
        this.description = description;
        this.rank = rank;
    }

    private static readonly Edition basic = new Edition(StringDecoder2.GetString(1580633118), StringDecoder2.GetString(1580565818), 1);

    private static readonly Edition pro = new Edition(StringDecoder2.GetString(1580633129), StringDecoder2.GetString(1580292625), 3);

    private static readonly Edition ultimate = new Edition(StringDecoder2.GetString(1580633103), StringDecoder2.GetString(1580292651), 4);

    private static readonly Edition trial = new Edition(StringDecoder2.GetString(1580292668), StringDecoder2.GetString(1580727643), 1);

    /// <summary>
    /// The only tier with an empty description.
    /// </summary>
    private static readonly Edition unlicensed = new Edition(StringDecoder2.GetString(1580292658), string.Empty, 0);

    /// <summary>
    /// Maps only Pro, Trial and Basic. Every other HeaderInfo2 value throws, so Ultimate and
    /// Unlicensed can be obtained only through their own getters.
    /// </summary>
    internal static Edition FromType(HeaderInfo2 type)
    {
        switch (type)
        {
            case HeaderInfo2.Pro:
                return GetPro();
            case HeaderInfo2.Trial:
                return GetTrial();
            case HeaderInfo2.Basic:
                return GetBasic();
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580292800));
        }
    }

    internal static Edition GetBasic()
    {
        return basic;
    }

    internal static Edition GetPro()
    {
        return pro;
    }

    internal static Edition GetUltimate()
    {
        return ultimate;
    }

    internal static Edition GetTrial()
    {
        return trial;
    }

    internal static Edition GetUnlicensed()
    {
        return unlicensed;
    }

    internal string GetDisplayName()
    {
        return displayName;
    }

    internal string GetDescription()
    {
        return description;
    }

    internal int GetRank()
    {
        return rank;
    }
}
/// <summary>
/// Produces either the candidate or the fixed fallback key, depending on whether the candidate
/// appears in the pattern list.
/// </summary>
internal sealed class WildcardMatchRule : ModelBase
{
    private string patterns = StringDecoder2.GetString(1580680114);

    public WildcardMatchRule(string candidate, ReportElement element)
    {
        this.candidate = candidate;
        target = element;
        isActive = true;
        // Serves as the default result that Evaluate falls back to.
        key = StringDecoder2.GetString(1580718625);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Evaluate()
    {
        // Resets result to the fallback on every call, so a match from an earlier evaluation does
        // not carry over.
        result = key;
        // The candidate is wrapped in the same string on both sides before the search, so a hit
        // must be bounded by that string inside patterns rather than appear as any substring.
        if (UtilityHelpers.Contains(patterns, StringDecoder2.GetString(1580709144) + candidate + StringDecoder2.GetString(1580709144), true))
        {
            result = candidate;
        }
    }
}
/// <summary>
/// A plain mutable holder with no validation; every value starts out at null or false.
/// </summary>
internal sealed class ProductInfo
{
    private string productName;
    private bool isFreeType;
    private bool isPluginProduct;

    public string ProductName
    {
        get { return productName; }
        set { productName = value; }
    }

    public bool IsFreeType
    {
        get { return isFreeType; }
        set { isFreeType = value; }
    }

    public bool IsPluginProduct
    {
        get { return isPluginProduct; }
        set { isPluginProduct = value; }
    }
}
internal sealed class PluginManifest
{
    private ElementModel entry;
    private string version;

    internal ElementModel GetEntry()
    {
        return entry;
    }

    internal void SetEntry(ElementModel value)
    {
        entry = value;
    }

    internal string GetVersion()
    {
        return version;
    }

    internal void SetVersion(string value)
    {
        version = value;
    }

    /// <summary>
    /// Returns null when no entry matches the name or any fallback name. The using block closes the
    /// stream once parsing is done, even if parsing throws.
    /// </summary>
    internal static PluginManifest LoadFromResource(ArchiveWriter2 archive, string name, string[] fallbackNames)
    {
        PackageEntry packageEntry = PdfHelpers.FindEntryWithFallback(archive, name, fallbackNames);
        if (packageEntry == null)
        {
            return null;
        }
        using (ResourceStream stream = packageEntry.OpenRead())
        {
            return ParseDocument((Stream)stream);
        }
    }

    internal static PluginManifest ParseDocument(Stream stream)
    {
        XmlDocument document = new XmlDocument();
        // Clearing the resolver stops the loader from fetching external DTDs or entities that the
        // document refers to.
        document.XmlResolver = null;
        document.Load(stream);
        // Only the top-level nodes are checked, case-insensitively. The first match wins, and null
        // is returned when none matches.
        foreach (XmlNode node in document.ChildNodes)
        {
            if (node.LocalName.Equals(StringDecoder2.GetString(1580676423), StringComparison.OrdinalIgnoreCase))
            {
                return ParseNode(node);
            }
        }
        return null;
    }

    internal static PluginManifest ParseNode(XmlNode node)
    {
        PluginManifest manifest = new PluginManifest();
        ReadChildren(node, manifest);
        return manifest;
    }

    /// <summary>
    /// Children that match neither name are ignored. When a name repeats, the last occurrence
    /// overwrites the earlier ones, and a missing element leaves its field null.
    /// </summary>
    private static void ReadChildren(XmlNode node, PluginManifest manifest)
    {
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580952447), StringComparison.OrdinalIgnoreCase))
            {
                manifest.SetEntry(ElementModel.Parse(child));
                continue;
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580952334), StringComparison.OrdinalIgnoreCase))
            {
                // InnerText joins the text of all descendants, not only the direct text content.
                manifest.SetVersion(child.InnerText);
            }
        }
    }
}
internal sealed class ActivationInfo
{
    private string key;
    private string value;

    internal string GetKey()
    {
        return key;
    }

    internal void SetKey(string newKey)
    {
        key = newKey;
    }

    internal string GetValue()
    {
        return value;
    }

    internal void SetValue(string newValue)
    {
        value = newValue;
    }

    /// <summary>
    /// The key comes from a matching attribute and the value from the node's full inner text. If
    /// the attribute is absent the key stays null, and if it repeats the last value wins.
    /// </summary>
    internal static ActivationInfo ParseElement(XmlNode node)
    {
        ActivationInfo info = new ActivationInfo();
        ReadAttributes(node, info);
        info.SetValue(node.InnerText);
        return info;
    }

    private static void ReadAttributes(XmlNode node, ActivationInfo info)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580722739), StringComparison.OrdinalIgnoreCase))
            {
                info.SetKey(attribute.Value);
            }
        }
    }
}
