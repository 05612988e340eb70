/*
 * Holds the data of a numbering definition (a level style, a multi-level kind, a numbering style,
 * three text links and an ordered list of levels) as plain fields with getters and setters, and
 * exposes it through the IStyleCatalog shape. GetSheets wraps the extension list as its single
 * named value. GetRules turns the other fields into a flat child-node array in a fixed order,
 * followed by one node per level. No setter validates its input; reference fields that are never
 * set pass on as null.
 */
using System.Collections.Generic;
using System.ComponentModel;

internal sealed class AbstractNumbering2 : IStyleCatalog
{
    private ExtensionList extensionList;
    private ValueHolder3 levelStyle;

    /// <summary>
    /// Stays at SingleLevel, value 0, until SetMultiLevelType is called.
    /// </summary>
    private MultiLevelType multiLevelType;

    private ValueHolder3 numberingStyle;
    private TextValue firstLink;

    private TextValue secondLink;
    private TextValue thirdLink;
    /// <summary>
    /// Created empty and never replaced. GetLevels hands out this same list, so callers add levels
    /// by changing it, and GetRules emits them in list order.
    /// </summary>
    private List<ListLevel> levels = new List<ListLevel>();

    public AbstractNumbering2() {}

    public ExtensionList GetRootNode()
    {
        return extensionList;
    }

    public void SetRootNode(ExtensionList value)
    {
        extensionList = value;
    }

    public MultiLevelType GetMultiLevelType()
    {
        return multiLevelType;
    }

    public void SetMultiLevelType(MultiLevelType value)
    {
        multiLevelType = value;
    }

    public ValueHolder3 GetNumberingStyle()
    {
        return numberingStyle;
    }

    public void SetNumberingStyle(ValueHolder3 value)
    {
        numberingStyle = value;
    }

    public TextValue GetFirstLink()
    {
        return firstLink;
    }

    public void SetFirstLink(TextValue value)
    {
        firstLink = value;
    }

    public TextValue GetSecondLink()
    {
        return secondLink;
    }

    public void SetSecondLink(TextValue value)
    {
        secondLink = value;
    }

    public TextValue GetThirdLink()
    {
        return thirdLink;
    }

    public void SetThirdLink(TextValue value)
    {
        thirdLink = value;
    }

    public ValueHolder3 GetLevelStyle()
    {
        return levelStyle;
    }

    public void SetLevelStyle(ValueHolder3 value)
    {
        levelStyle = value;
    }

    public List<ListLevel> GetLevels()
    {
        return levels;
    }

    /// <summary>
    /// Always returns a one-element array, even when the extension list is null.
    /// </summary>
    public NameValuePair2[] GetSheets()
    {
        List<NameValuePair2> list = new List<NameValuePair2>();
        list.Add(new NameValuePair2(StringTable5.Lookup(-844728369), (IValueHolder)extensionList));
        return list.ToArray();
    }

    /// <summary>
    /// Order is fixed: level style, multi-level kind, numbering style, the first, second and third
    /// links, then one node per level. With two levels the array holds eight nodes; with no levels
    /// it holds six.
    /// </summary>
    public ChildNode2[] GetRules()
    {
        ListLevel element;
        List<ChildNode2> list = new List<ChildNode2>
        {
            new ChildNode2(StringTable5.Lookup(-844728357), (IStyleCatalog)levelStyle),
            new ChildNode2(StringTable5.Lookup(-844728352), NameValuePair2.fbvs<MultiLevelType>(multiLevelType))
        };
        ChildNode2 numberingStyleRule = new ChildNode2(StringTable5.Lookup(-844728325), (IStyleCatalog)numberingStyle);
        list.Add(numberingStyleRule);
        ChildNode2 firstLinkRule = new ChildNode2(StringTable5.Lookup(-844749392), (IStyleCatalog)firstLink);
        list.Add(firstLinkRule);
        ChildNode2 secondLinkRule = new ChildNode2(StringTable5.Lookup(-844728448), (IStyleCatalog)secondLink);
        list.Add(secondLinkRule);
        ChildNode2 thirdLinkRule = new ChildNode2(StringTable5.Lookup(-844728432), (IStyleCatalog)thirdLink);
        list.Add(thirdLinkRule);
        foreach (ListLevel item in levels)
        {
            element = item;
            list.Add(new ChildNode2(StringTable5.Lookup(-844728403), (IStyleCatalog)element));
        }
        return list.ToArray();
    }

    /// <summary>
    /// The Description strings give each kind's serialized spelling, which differs in case from the
    /// member names.
    /// </summary>
    internal enum MultiLevelType
    {
        [Description("singleLevel")]
        SingleLevel = 0,
        [Description("multilevel")]
        Multilevel = 1,
        [Description("hybridMultilevel")]
        HybridMultilevel = 2,
    }
}
