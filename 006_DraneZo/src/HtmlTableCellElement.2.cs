/*
 * Exposes the DOM table-cell properties as reflections of element attributes. Reads and writes go
 * through dqrq and dqrs with an attribute name from AttributeNames, so the attribute is the only
 * storage and no state is cached in the object. String properties pass string.Empty to dqrq as the
 * value for a missing attribute. The two span properties turn the text into numbers, and noWrap is
 * handled as a boolean attribute through ElementLookup.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementMarker]
[DomName("HTMLTableCellElement")]
[Config(ElementFlags.Pic)]
internal sealed class HtmlTableCellElement : ElementNode4
{
    // --- Properties ---

    [DomName("abbr")]
    public string Abbr
    {
        get
        {
            return this.dqrq(AttributeNames.fbld, string.Empty);
        }
        set
        {
            this.dqrs(AttributeNames.fbld, value);
        }
    }

    [DomName("align")]
    public string Align
    {
        get
        {
            return this.dqrq(AttributeNames.fbit, string.Empty);
        }
        set
        {
            this.dqrs(AttributeNames.fbit, value);
        }
    }

    [DomName("axis")]
    public string Axis
    {
        get
        {
            return this.dqrq(AttributeNames.fble, string.Empty);
        }
        set
        {
            this.dqrs(AttributeNames.fble, value);
        }
    }

    [DomName("bgColor")]
    public string BgColor
    {
        get
        {
            return this.dqrq(AttributeNames.fbjb, string.Empty);
        }
        set
        {
            this.dqrs(AttributeNames.fbjb, value);
        }
    }

    [DomName("ch")]
    public string Ch
    {
        get
        {
            return this.dqrq(AttributeNames.fblf, string.Empty);
        }
        set
        {
            this.dqrs(AttributeNames.fblf, value);
        }
    }

    [DomName("chOff")]
    public string ChOff
    {
        get
        {
            return this.dqrq(AttributeNames.fblg, string.Empty);
        }
        set
        {
            this.dqrs(AttributeNames.fblg, value);
        }
    }

    /// <summary>
    /// Absent or non-numeric text reads as 1, so "abc" gives 1 and "3" gives 3. int.TryParse still
    /// accepts "0" or "-2" and returns them as they are.
    /// </summary>
    [DomName("colSpan")]
    public int ColSpan
    {
        get
        {
            int span;
            return int.TryParse(this.dqrq(AttributeNames.fblh, string.Empty), out span) ? span : 1;
        }
        set
        {
            // The int goes to the dqrs overload that takes an int, and the getter parses whatever
            // text that stores.
            this.dqrs(AttributeNames.fblh, value);
        }
    }

    [DomName("headers")]
    public string Headers
    {
        get
        {
            return this.dqrq(AttributeNames.fbli, string.Empty);
        }
        set
        {
            this.dqrs(AttributeNames.fbli, value);
        }
    }

    [DomName("height")]
    public string Height
    {
        get
        {
            return this.dqrq(AttributeNames.fbio, string.Empty);
        }
        set
        {
            this.dqrs(AttributeNames.fbio, value);
        }
    }

    /// <summary>
    /// The bool is read and written through ElementLookup cnha and cnhb rather than through dqrq
    /// and dqrs.
    /// </summary>
    [DomName("noWrap")]
    public bool NoWrap
    {
        get
        {
            return ElementLookup.cnha((AttributeContext)this, AttributeNames.fblj);
        }
        set
        {
            ElementLookup.cnhb(this, AttributeNames.fblj, value);
        }
    }

    /// <summary>
    /// RowSpan follows the same rule as ColSpan: unparseable or missing text reads as 1.
    /// </summary>
    [DomName("rowSpan")]
    public int RowSpan
    {
        get
        {
            int span;
            return int.TryParse(this.dqrq(AttributeNames.fblk, string.Empty), out span) ? span : 1;
        }
        set
        {
            this.dqrs(AttributeNames.fblk, value);
        }
    }

    [DomName("scope")]
    public string Scope
    {
        get
        {
            return this.dqrq(AttributeNames.fbll, string.Empty);
        }
        set
        {
            this.dqrs(AttributeNames.fbll, value);
        }
    }

    [DomName("vAlign")]
    public string VAlign
    {
        get
        {
            return this.dqrq(AttributeNames.fblm, string.Empty);
        }
        set
        {
            this.dqrs(AttributeNames.fblm, value);
        }
    }

    [DomName("width")]
    public string Width
    {
        get
        {
            return this.dqrq(AttributeNames.fbik, string.Empty);
        }
        set
        {
            this.dqrs(AttributeNames.fbik, value);
        }
    }
}
