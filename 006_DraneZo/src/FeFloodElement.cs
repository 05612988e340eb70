/// <summary>
/// Exposes the X, Y, Width, Height and Result attributes of a filter-primitive element. The
/// constructor creates one link per attribute, each bound to this element and given string keys; x
/// and y share the same second key, as do width and height. Each property reads its value through
/// its own link.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[ElementName("SVGFEFloodElement")]
[ExtensionKind(ElementKind.FilterPrimitive)]
internal sealed class FeFloodElement : ElementBase, ISvgAttributes {
    private readonly AttributeLink xAttribute;

    private readonly AttributeLink yAttribute;

    private readonly AttributeLink widthAttribute;

    private readonly AttributeLink heightAttribute;

    /// <summary>
    /// Result uses a ValueLink with a single key instead of an AttributeLink, and yields a
    /// FilterOutput rather than a length.
    /// </summary>
    private readonly ValueLink resultAttribute;

    internal FeFloodElement(DocumentContext context, NodeSource source) : base(context, source) {
        this.xAttribute = new AttributeLink(this, StringTable.gqox(-1695751809), StringTable.gqox(-1695778761));
        this.yAttribute = new AttributeLink(this, StringTable.gqox(-1695751836), StringTable.gqox(-1695778761));
        this.widthAttribute = new AttributeLink(this, StringTable.gqox(-1695756730), StringTable.gqox(-1695765727));
        this.heightAttribute = new AttributeLink(this, StringTable.gqox(-1695757930), StringTable.gqox(-1695765727));
        this.resultAttribute = new ValueLink(this, StringTable.gqox(-1696038780));
    }

    /// <summary>
    /// The links are readonly and are set in the constructor, so every getter can count on its link
    /// being non-null.
    /// </summary>
    public AnimatedLength X {
        get {
                return this.xAttribute.__n4c1912e5b7ede2c4b735fc37();
        }
    }

    public AnimatedLength Y {
        get {
                return this.yAttribute.__n4c1912e5b7ede2c4b735fc37();
        }
    }

    public AnimatedLength Width {
        get {
                return this.widthAttribute.__n4c1912e5b7ede2c4b735fc37();
        }
    }

    public AnimatedLength Height {
        get {
                return this.heightAttribute.__n4c1912e5b7ede2c4b735fc37();
        }
    }

    public FilterOutput Result {
        get {
                return this.resultAttribute.__n4c1912e5b7ede2c4b735fc37();
        }
    }
}
