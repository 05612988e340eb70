/*
 * Exposes a component transfer function element's type, tableValues, slope, intercept, amplitude,
 * exponent and offset as script-visible animated values. Each property returns the typed value of
 * a wrapper that the constructor creates once and binds to this element.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGComponentTransferFunctionElement")]
[Scope(ElementKind.Element)]
internal class ComponentTransferFunctionElement : SvgElement
{
	private readonly StatusCodeMap typeValue;

	private readonly StateBuilder tableValues;

	private readonly FloatTransition slope;

	private readonly FloatTransition intercept;

	private readonly FloatTransition amplitude;

	private readonly FloatTransition exponent;

	private readonly FloatTransition offset;

	[Tag("type")]
	public BlendMode5 Type => typeValue.GetTypedValue();

	[Tag("tableValues")]
	public AnimatedNumberList3 TableValues => tableValues.GetTypedValue();

	[Tag("slope")]
	public AnimatedNumber Slope => slope.GetTypedValue();

	[Tag("intercept")]
	public AnimatedNumber Intercept => intercept.GetTypedValue();

	[Tag("amplitude")]
	public AnimatedNumber Amplitude => amplitude.GetTypedValue();

	[Tag("exponent")]
	public AnimatedNumber Exponent => exponent.GetTypedValue();

	[Tag("offset")]
	public AnimatedNumber Offset => offset.GetTypedValue();

	internal ComponentTransferFunctionElement(QualifiedName name, DomDocument document)
		: base(name, document)
	{
		typeValue = new StatusCodeMap(this);
		tableValues = new StateBuilder(this, StringDecoder2.GetString(1580389804));
		// Slope, amplitude and exponent receive one extra decoded string argument, the same one
		// for all three. Intercept, offset and tableValues are built with a single name argument.
		slope = new FloatTransition(this, StringDecoder2.GetString(1580389822), StringDecoder2.GetString(1580726572));
		intercept = new FloatTransition(this, StringDecoder2.GetString(1580389810));
		amplitude = new FloatTransition(this, StringDecoder2.GetString(1580389442), StringDecoder2.GetString(1580726572));
		exponent = new FloatTransition(this, StringDecoder2.GetString(1580706906), StringDecoder2.GetString(1580726572));
		offset = new FloatTransition(this, StringDecoder2.GetString(1580448165));
	}
}
