// File: ElementAttributeSet.cs
internal sealed class ElementAttributeSet : IStyleCatalog
{
    /// <summary>
    /// These fields are passed as they stand, null included, into the named nodes that GetRules
    /// builds on each call.
    /// </summary>
    private BoolSetting firstSetting;
    private BoolSetting secondSetting;
    private ResourceProvider firstResource;
    private ResourceProvider secondResource;
    private ResourceProvider thirdResource;
    private ResourceProvider fourthResource;
    private ItemCollection5 items;
    private ExtensionList extensions;

    /// <summary>
    /// Builds a new one-entry array on every call, pairing a name from the string table with the
    /// extensions list.
    /// </summary>
    public NameValuePair2[] GetSheets() => new NameValuePair2[1]
    {
        new NameValuePair2(StringTable5.Lookup(-844728622), this.extensions)
    };

    /// <summary>
    /// Returns seven nodes in fixed order: the two settings, the four resource providers, then the
    /// item collection, each named by a string-table lookup. A new array is built per call, so a
    /// caller can change it without touching this set.
    /// </summary>
    public ChildNode2[] GetRules() => new System.Collections.Generic.List<ChildNode2>()
    {
        new ChildNode2(StringTable5.Lookup(-844726908), this.firstSetting),
        new ChildNode2(StringTable5.Lookup(-844726893), this.secondSetting),
        new ChildNode2(StringTable5.Lookup(-844726875), this.firstResource),
        new ChildNode2(StringTable5.Lookup(-844726857), this.secondResource),
        new ChildNode2(StringTable5.Lookup(-844726856), this.thirdResource),
        new ChildNode2(StringTable5.Lookup(-844726709), this.fourthResource),
        new ChildNode2(StringTable5.Lookup(-844726693), this.items)
    }.ToArray();
}
