using System.Runtime.InteropServices;

/// <summary>
/// Corresponds to the <see href="https://www.w3.org/TR/2015/REC-filter-effects-1-20150924/#feBlendElement">feBlend element</see>,
/// which composites two inputs together ruled by a certain blending mode.
/// The first input is the image source 1 and the second input is the image source 2.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("SVGFEBlendElement")]
[Scope(ElementKind.FilterPrimitive)]
internal sealed class BlendFilterElement : SvgElement, ISvgFilterPrimitive
{
	private readonly AnimatedLength x;

	private readonly AnimatedLength y;

	private readonly AnimatedLength width;

	private readonly AnimatedLength height;

	private readonly AnimatedStringValue result;

	private readonly AnimatedStringValue firstInput;

	private readonly AnimatedStringValue secondInput;

	private readonly NameCodeMap mode;

	/// <summary>
	/// Each animated value is bound to its attribute name here, so "in" and "in2" must match the
	/// attribute names in markup or the inputs are never read.
	/// </summary>
	internal BlendFilterElement(QualifiedName name, DomDocument document)
		: base(name, document)
	{
		// Missing x, y, width and height default to 0% and 100%, so the effect rectangle matches
		// the filter region, e.g. 100 wide gives 0 to 100.
		x = new AnimatedLength(this, "x", "0%");
		y = new AnimatedLength(this, "y", "0%");
		width = new AnimatedLength(this, "width", "100%");
		height = new AnimatedLength(this, "height", "100%");
		// The result name is what later primitives reference as their input; unlike the lengths,
		// it has no default.
		result = new AnimatedStringValue(this, "result");
		firstInput = new AnimatedStringValue(this, "in");
		secondInput = new AnimatedStringValue(this, "in2");
		// The blending mode is held as a name-to-code table and is exposed as BlendMode5 through
		// Mode.
		mode = new NameCodeTable(this);
	}

	/// <summary>
	/// The X coordinate of the effect rectangle.
	/// </summary>
	public LengthBinder XPosition => x.GetTypedValue();

	/// <summary>
	/// The Y coordinate of the effect rectangle.
	/// </summary>
	public LengthBinder YPosition => y.GetTypedValue();

	/// <summary>
	/// The width of the effect rectangle.
	/// </summary>
	public LengthBinder Width => width.GetTypedValue();

	/// <summary>
	/// The height of the effect rectangle.
	/// </summary>
	public LengthBinder Height => height.GetTypedValue();

	/// <summary>
	/// Identifies the result of the current filter primitive.
	/// </summary>
	public SvgAnimatedString Result => result.GetTypedValue();

	/// <summary>
	/// Identifies the input for the given filter primitive.
	/// </summary>
	[Tag("in1")]
	public SvgAnimatedString FirstInput => firstInput.GetTypedValue();

	/// <summary>
	/// Identifies the second image input for the given filter primitive.
	/// </summary>
	[Tag("in2")]
	public SvgAnimatedString SecondInput => secondInput.GetTypedValue();

	/// <summary>
	/// The blending mode.
	/// </summary>
	[Tag("mode")]
	public BlendMode5 Mode => mode.GetTypedValue();
}
