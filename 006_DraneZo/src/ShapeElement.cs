/*
 * Abstract tree node for a shape whose node must be a GlyphTable2. ReadIdentity fills the style,
 * width, height, name, image reference and alignment from numbered attributes of the parse
 * context. It gives an empty name the subclass default, reports a name that clashes with a named
 * kind, and reports unsupported styles. Glyph runs and child lookups go through the table captured
 * in the constructor. The getters return what ReadIdentity stored.
 */
using System.Drawing;

internal abstract class ShapeElement : TreeNodeBase
{
    private StyleSpec style;

    private int width;

    private int height;

    private string name;

    private ITimingValues imageRef;

    private Alignment size;

    protected GlyphTable2 table;

    public abstract RectangleF MeasureBounds(Point22 origin);

    internal abstract string GetDefaultName();

    protected ShapeElement(Node10 node)
        : base(node)
    {
        // The cast throws InvalidCastException if the node is not a GlyphTable2.
        table = (GlyphTable2)node;
    }

    public override void ReadIdentity(ParseContext context)
    {
        style = context.GetStyle();
        width = context.GetAttribute(87).GetCount();
        height = context.GetAttribute(169).GetCount();
        name = context.GetAttribute(199).GetText();
        imageRef = context.GetAttribute(197).GetTiming();
        size = Alignment.FromValue(context.GetAttribute(267).GetCount());
        // A null or empty name is replaced by the subclass default; only a non-empty name is
        // checked against the named kinds.
        if (string.IsNullOrEmpty(name))
        {
            name = GetDefaultName();
        }
        else if (IsNamedKind(GetName()) && !GetName().Equals(GetDefaultName()))
        {
            // Reported when the given name is one of the named kinds but differs from this
            // element's own default name.
            GetReporter().ReportNameMismatch(this, GetLocation(), name, GetDocument());
        }
        // Reported when either tally of style kinds is non-zero.
        if (GetPageInfo().TotalKindsZeroOne(false, null) != 0 || GetPageInfo().TotalKindsTwoThree(false, null) != 0)
        {
            GetReporter().ReportUnsupportedStyle(this, GetLocation(), name, true, GetDocument());
        }
    }

    internal override void Dispatch(IViewportInfo viewport, string key, string value)
    {
        // The constant comes first in the comparison, so a null key gives false. Every key except
        // this one is ignored.
        if (StringDecoder2.GetString(1580666737).Equals(key))
        {
            SetAttribute(viewport, key, value);
        }
    }

    protected bool IsNamedKind(string kind)
    {
        // Ordinal, case-sensitive match against six fixed strings; the caller passes the already
        // non-empty name.
        if (kind.Equals(StringDecoder2.GetString(1580655987))
            || kind.Equals(StringDecoder2.GetString(1580694841))
            || kind.Equals(StringDecoder2.GetString(1580694982))
            || kind.Equals(StringDecoder2.GetString(1580655899))
            || kind.Equals(StringDecoder2.GetString(1580609027)))
        {
            return true;
        }
        return kind.Equals(StringDecoder2.GetString(1580719442));
    }

    protected Argument2 GetShape(int index)
    {
        return table.CreateRunWithPrimaryFont(index);
    }

    protected Argument2 GetShapeAlt(int index)
    {
        return table.CreateRunWithSecondaryFont(index);
    }

    public override bool IsShape()
    {
        return true;
    }

    protected ShapeElement GetChild(int index)
    {
        return table.FindEntry(index);
    }

    public StyleSpec GetPageInfo()
    {
        return style;
    }

    public string GetName()
    {
        return name;
    }

    public int GetHeight()
    {
        return height;
    }

    public int GetWidth()
    {
        return width;
    }

    public int GetImageRef()
    {
        // Returns the slot of the timing value read in ReadIdentity, not the reference itself.
        return imageRef.GetSlot();
    }

    public Alignment GetSize()
    {
        return size;
    }
}
