/*
 * Models an SVG tile filter primitive for scripting. Four animated lengths describe the primitive
 * region, and two string attributes hold the result name and the input. Each attribute is created
 * in the constructor and bound to this element, and the properties return each attribute's owner
 * value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[SvgElement("SVGFETileElement")]
[ElementKind(ApiLevel.Extended)]
internal sealed class SvgFeTileElement : ElementNode, ISvgFilterPrimitive
{
    private readonly AnimatedLength _x;
    private readonly AnimatedLength _y;
    private readonly AnimatedLength _width;
    private readonly AnimatedLength _height;
    private readonly StringAttribute _result;
    private readonly StringAttribute _in1;

    internal SvgFeTileElement(ElementContext context, ElementSpec spec) : base(context, spec)
    {
        // x and y pass one shared second string, and width and height pass another, so each pair
        // is configured the same way.
        _x = new AnimatedLength(this, StringTable2.GetString(734839058), StringTable2.GetString(734812250));
        _y = new AnimatedLength(this, StringTable2.GetString(734839049), StringTable2.GetString(734812250));
        _width = new AnimatedLength(this, StringTable2.GetString(734850603), StringTable2.GetString(734825292));
        _height = new AnimatedLength(this, StringTable2.GetString(734849531), StringTable2.GetString(734825292));
        // The result and in1 attributes are built with a name only and no second argument.
        _result = new StringAttribute(this, StringTable2.GetString(734569411));
        _in1 = new StringAttribute(this, StringTable2.GetString(734852326));
    }

    public DynamicValue X => _x.GetOwnerValue();

    public DynamicValue Y => _y.GetOwnerValue();

    public DynamicValue Width => _width.GetOwnerValue();

    public DynamicValue Height => _height.GetOwnerValue();

    public StringValue Result => _result.GetOwnerValue();

    [SvgElement("in1")]
    public StringValue In1 => _in1.GetOwnerValue();
}
