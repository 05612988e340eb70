/*
 * Script-visible DOM object for the SVG feSpecularLighting filter primitive. The constructor
 * creates one animated holder per attribute, each bound to this element and to attribute text from
 * StringDecoder2. Every public property returns its holder's typed value, so each read goes
 * through the holder rather than through fields of this class.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGFESpecularLightingElement")]
[Scope(ElementKind.FilterPrimitive)]
internal sealed class SpecularLightingFilter : SvgElement, ISvgFilterPrimitive
{
    /// <summary>
    /// In SVG, x, y, width and height set the primitive's subregion; x and y share one second
    /// constructor argument, and width and height share another.
    /// </summary>
    private readonly AnimatedLength x;
    private readonly AnimatedLength y;
    private readonly AnimatedLength width;
    private readonly AnimatedLength height;
    /// <summary>
    /// In SVG, result names this primitive's output for later primitives, and in1 names the input
    /// being lit.
    /// </summary>
    private readonly AnimatedStringValue result;
    private readonly AnimatedStringValue firstInput;
    /// <summary>
    /// In SVG, surfaceScale scales the alpha-derived surface height, while specularConstant and
    /// specularExponent set the reflection strength and its sharpness; all three share one second
    /// argument.
    /// </summary>
    private readonly FloatTransition surfaceScale;
    private readonly FloatTransition specularConstant;
    private readonly FloatTransition specularExponent;
    /// <summary>
    /// Holds both kernelUnitLength components, read through KernelUnitLengthX and
    /// KernelUnitLengthY.
    /// </summary>
    private readonly KernelUnitHelper kernelUnit;

    internal SpecularLightingFilter(QualifiedName name, DomDocument document)
        : base(name, document)
    {
        x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
        firstInput = new AnimatedStringValue(this, StringDecoder2.GetString(1580723035));
        surfaceScale = new FloatTransition(this, StringDecoder2.GetString(1580388938), StringDecoder2.GetString(1580726572));
        specularConstant = new FloatTransition(this, StringDecoder2.GetString(1580391874), StringDecoder2.GetString(1580726572));
        specularExponent = new FloatTransition(this, StringDecoder2.GetString(1580391915), StringDecoder2.GetString(1580726572));
        kernelUnit = new KernelUnitHelper(this);
    }

    public LengthBinder XPosition
    {
        get { return x.GetTypedValue(); }
    }

    public LengthBinder YPosition
    {
        get { return y.GetTypedValue(); }
    }

    public LengthBinder Width
    {
        get { return width.GetTypedValue(); }
    }

    public LengthBinder Height
    {
        get { return height.GetTypedValue(); }
    }

    public SvgAnimatedString Result
    {
        get { return result.GetTypedValue(); }
    }

    /// <summary>
    /// The script name in1 follows the SVG attribute name rather than the property name.
    /// </summary>
    [Tag("in1")]
    public SvgAnimatedString FirstInput
    {
        get { return firstInput.GetTypedValue(); }
    }

    [Tag("surfaceScale")]
    public AnimatedNumber SurfaceScale
    {
        get { return surfaceScale.GetTypedValue(); }
    }

    [Tag("specularConstant")]
    public AnimatedNumber SpecularConstant
    {
        get { return specularConstant.GetTypedValue(); }
    }

    [Tag("specularExponent")]
    public AnimatedNumber SpecularExponent
    {
        get { return specularExponent.GetTypedValue(); }
    }

    [Tag("kernelUnitLengthX")]
    public AnimatedNumber KernelUnitLengthX
    {
        get { return kernelUnit.dqgu(); }
    }

    [Tag("kernelUnitLengthY")]
    public AnimatedNumber KernelUnitLengthY
    {
        get { return kernelUnit.dqgv(); }
    }
}
