/*
 * Script-visible element for a diffuse lighting filter primitive. It keeps one animated value
 * object per attribute: position and size lengths, result and input names, surface scale, diffuse
 * constant, and kernel unit length. Each public property hands out the typed animated view of its
 * backing object.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGFEDiffuseLightingElement")]
[Scope(ElementKind.Single)]
internal sealed class DiffuseLightingElement : SvgElement, ISvgFilterPrimitive
{
    /// <summary>
    /// The four lengths each bind an attribute name plus a second string to this element; x and y
    /// share one second string, and width and height share another.
    /// </summary>
    private readonly AnimatedLength x;
    private readonly AnimatedLength y;
    private readonly AnimatedLength width;
    private readonly AnimatedLength height;
    private readonly AnimatedStringValue result;
    private readonly AnimatedStringValue in1;
    /// <summary>
    /// Surface scale and diffuse constant are floats with the same second string argument.
    /// </summary>
    private readonly FloatTransition surfaceScale;
    private readonly FloatTransition diffuseConstant;
    /// <summary>
    /// A single helper backs both the X and Y kernel unit length properties.
    /// </summary>
    private readonly KernelUnitHelper kernelUnitLength;

    internal DiffuseLightingElement(QualifiedName a, DomDocument b) : base(a, b)
    {
        x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
        in1 = new AnimatedStringValue(this, StringDecoder2.GetString(1580723035));
        surfaceScale = new FloatTransition(this, StringDecoder2.GetString(1580388938), StringDecoder2.GetString(1580726572));
        diffuseConstant = new FloatTransition(this, StringDecoder2.GetString(1580388951), StringDecoder2.GetString(1580726572));
        kernelUnitLength = new KernelUnitHelper(this);
    }

    /// <summary>
    /// Each property calls GetTypedValue on every access rather than caching the result.
    /// </summary>
    public LengthBinder X => x.GetTypedValue();

    public LengthBinder Y => y.GetTypedValue();

    public LengthBinder Width => width.GetTypedValue();

    public LengthBinder Height => height.GetTypedValue();

    public SvgAnimatedString Result => result.GetTypedValue();

    /// <summary>
    /// The Tag attributes give these members their script-facing names.
    /// </summary>
    [Tag("in1")]
    public SvgAnimatedString In1 => in1.GetTypedValue();

    [Tag("surfaceScale")]
    public AnimatedNumber SurfaceScale => surfaceScale.GetTypedValue();

    [Tag("diffuseConstant")]
    public AnimatedNumber DiffuseConstant => diffuseConstant.GetTypedValue();

    [Tag("kernelUnitLengthX")]
    public AnimatedNumber KernelUnitLengthX => kernelUnitLength.GetKernelUnitLengthX();

    [Tag("kernelUnitLengthY")]
    public AnimatedNumber KernelUnitLengthY => kernelUnitLength.GetKernelUnitLengthY();
}
