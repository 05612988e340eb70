/// <summary>
/// Filter-primitive element that exposes its attributes as animated values. The constructor builds
/// one binding per attribute, each tied to this element: four lengths, three strings, one number
/// and two channel selectors. Each property returns its binding's typed value on every read, and
/// the readonly fields keep the same binding objects for the element's lifetime.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGFEDisplacementMapElement")]
[Scope(ElementKind.FilterPrimitive)]
internal sealed class DisplacementMapElement : SvgElement, ISvgFilterPrimitive
{
    private readonly AnimatedLength x;
    private readonly AnimatedLength y;
    private readonly AnimatedLength width;
    private readonly AnimatedLength height;
    private readonly AnimatedStringValue result;
    private readonly AnimatedStringValue in1;
    private readonly AnimatedStringValue in2;
    private readonly FloatTransition scale;
    private readonly ChannelSelectorBinding xChannelSelector;
    /// <summary>
    /// The y selector uses a CodeTable binding while the x selector uses ChannelSelectorBinding;
    /// both yield a BlendMode5 value.
    /// </summary>
    private readonly CodeTable yChannelSelector;
    /// <summary>
    /// x and y pass one shared second argument, and width and height pass another.
    /// </summary>
    internal DisplacementMapElement(QualifiedName name, DomDocument document) : base(name, document)
    {
        x = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        y = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        width = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        height = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        result = new AnimatedStringValue((SvgElement)this, StringDecoder2.GetString(1580435231));
        in1 = new AnimatedStringValue((SvgElement)this, StringDecoder2.GetString(1580723035));
        in2 = new AnimatedStringValue((SvgElement)this, StringDecoder2.GetString(1580390038));
        scale = new FloatTransition((SvgElement)this, StringDecoder2.GetString(1580455091));
        xChannelSelector = new ChannelSelectorBinding(this);
        yChannelSelector = new CodeTable(this);
    }
    public LengthBinder X
    {
        get
        {
            return x.GetTypedValue();
        }
    }
    public LengthBinder Y
    {
        get
        {
            return y.GetTypedValue();
        }
    }
    public LengthBinder Width
    {
        get
        {
            return width.GetTypedValue();
        }
    }
    public LengthBinder Height
    {
        get
        {
            return height.GetTypedValue();
        }
    }
    public SvgAnimatedString Result
    {
        get
        {
            return result.GetTypedValue();
        }
    }
    [Tag("in1")]
    public SvgAnimatedString In1
    {
        get
        {
            return in1.GetTypedValue();
        }
    }
    [Tag("in2")]
    public SvgAnimatedString In2
    {
        get
        {
            return in2.GetTypedValue();
        }
    }
    [Tag("scale")]
    public AnimatedNumber Scale
    {
        get
        {
            return scale.GetTypedValue();
        }
    }
    [Tag("xChannelSelector")]
    public BlendMode5 XChannelSelector
    {
        get
        {
            return xChannelSelector.GetTypedValue();
        }
    }
    [Tag("yChannelSelector")]
    public BlendMode5 YChannelSelector
    {
        get
        {
            return yChannelSelector.GetTypedValue();
        }
    }
}
