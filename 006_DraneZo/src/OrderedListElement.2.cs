using System;
using System.Runtime.InteropServices;

/// <summary>
/// Represents an HTML ordered list element.
/// </summary>
[ComVisible(true)]
[Scriptable]
[DomName("HTMLOListElement")]
[Priority(PriorityLevel.Low)]
internal sealed class OrderedListElement : HtmlElement
{
    #region Properties

    /// <summary>
    /// The property specifies whether the list should be displayed compactly.
    /// </summary>
    [DomName("compact")]
    public bool Compact
    {
        // Backed by the compact attribute through AttributeAccessor.
        get { return AttributeAccessor.cuef(this, AttributeNames.nmp.ditz); }

        set { AttributeAccessor.cueg(this, AttributeNames.nmp.ditz, new bool?(value)); }
    }

    /// <summary>
    /// The property specifies the starting point.
    /// </summary>
    [DomName("start")]
    public int Start
    {
        set { SetStyleValue(AttributeNames.nmp.divh, value); }
    }

    /// <summary>
    /// The property specifies the type
    /// </summary>
    [DomName("type")]
    public string Type
    {
        // Reads as an empty string when unset, so GetMarkerStyle never sees null.
        get { return GetStyleValue(AttributeNames.nmp.ditx, string.Empty); }

        set { SetStyleValue(AttributeNames.nmp.ditx, value); }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Maps five type values to marker styles using ordinal, case-sensitive comparison. Anything
    /// else, including an empty type, gets the same result as the first match.
    /// </summary>
    internal string GetMarkerStyle()
    {
        string type = Type;
        if (type == StringTable5.Lookup(-844736497))
            return StringTable5.Lookup(-845016507);
        if (type == StringTable5.Lookup(-844883722))
            return StringTable5.Lookup(-845016489);
        if (type == StringTable5.Lookup(-844735328))
            return StringTable5.Lookup(-845016475);
        if (type == StringTable5.Lookup(-844723101))
            return StringTable5.Lookup(-845016461);
        if (type == StringTable5.Lookup(-844737606))
            return StringTable5.Lookup(-845016575);
        return StringTable5.Lookup(-845016507);
    }

    #endregion
}
