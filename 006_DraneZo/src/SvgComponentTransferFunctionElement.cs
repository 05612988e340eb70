/*
 * Exposes an SVG component transfer function element to script and COM. The constructor binds
 * seven attribute objects to this element, each except the type attribute given a name from the
 * string table. Read-only properties return each attribute's owner value. Slope, amplitude and
 * exponent pass the same extra string argument, which intercept and offset omit. Since every field
 * is readonly and assigned in the constructor, the properties can be read any time after
 * construction.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[SvgElement("SVGComponentTransferFunctionElement")]
[ElementKind(ApiLevel.Extended)]
internal class SvgComponentTransferFunctionElement : ElementNode
{
    private readonly TypeAttribute _type;
    private readonly TableAttribute _tableValues;
    private readonly NumberAttribute _slope;
    private readonly NumberAttribute _intercept;
    private readonly NumberAttribute _amplitude;
    private readonly NumberAttribute _exponent;
    private readonly NumberAttribute _offset;

    internal SvgComponentTransferFunctionElement(ElementContext context, ElementSpec spec) : base(context, spec)
    {
        // The type attribute is built from the owner alone, with no name string.
        _type = new TypeAttribute(this);
        _tableValues = new TableAttribute(this, StringTable2.GetString(734649269));
        // Slope, amplitude and exponent share this second string; intercept and offset below are
        // built with a name only.
        _slope = new NumberAttribute(this, StringTable2.GetString(734649255), StringTable2.GetString(734848595));
        _intercept = new NumberAttribute(this, StringTable2.GetString(734649171));
        _amplitude = new NumberAttribute(this, StringTable2.GetString(734649155), StringTable2.GetString(734848595));
        _exponent = new NumberAttribute(this, StringTable2.GetString(734834930), StringTable2.GetString(734848595));
        _offset = new NumberAttribute(this, StringTable2.GetString(734570873));
    }

    [SvgElement("type")]
    public TransferType Type => _type.GetOwnerValue();

    [SvgElement("tableValues")]
    public TableValuesList TableValues => _tableValues.GetOwnerValue();

    [SvgElement("slope")]
    public NumberValue Slope => _slope.GetOwnerValue();

    [SvgElement("intercept")]
    public NumberValue Intercept => _intercept.GetOwnerValue();

    [SvgElement("amplitude")]
    public NumberValue Amplitude => _amplitude.GetOwnerValue();

    [SvgElement("exponent")]
    public NumberValue Exponent => _exponent.GetOwnerValue();

    [SvgElement("offset")]
    public NumberValue Offset => _offset.GetOwnerValue();
}
