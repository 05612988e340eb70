/*
 * Exposes a filter-primitive element's four length attributes and two string attributes through
 * read-only properties, each backed by a wrapper that the constructor builds with this element as
 * owner. AnimatedLength parses length values, can clamp negative results to zero, and writes a
 * base value back into the typed value as a string.
 */
using System;
using System.Security.Permissions;
using System.Text;
using System.Diagnostics.Contracts;

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGFETileElement")]
[Scope(ElementKind.FilterPrimitive)]
internal sealed class FeTileElement : SvgElement, ISvgFilterPrimitive
{
	#region SVG_Private_Fields
	/// <summary>
	/// Created once in the constructor and never replaced, so each property getter always reads
	/// through the same wrapper.
	/// </summary>
	private readonly AnimatedLength x;
	private readonly AnimatedLength y;
	private readonly AnimatedLength width;
	private readonly AnimatedLength height;
	private readonly AnimatedStringValue result;
	private readonly AnimatedStringValue in1;
	#endregion

	public LengthBinder X
	{
		get { return x.GetTypedValue(); }
	}

	public LengthBinder Y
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

	[Tag("in1")]
	public SvgAnimatedString In1
	{
		get { return in1.GetTypedValue(); }
	}

	internal FeTileElement(QualifiedName name, DomDocument document)
		: base(name, document)
	{
		// x and y get the same second identifier, and width and height share another; only the
		// first argument differs within each pair.
		x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
		y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
		width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
		height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
		result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
		in1 = new AnimatedStringValue(this, StringDecoder2.GetString(1580723035));
	}
}

/// <summary>
/// BaseValue of a length-type property, possibly validating it.
/// </summary>
internal sealed partial class AnimatedLength : ConverterBase4<LengthBinder, LengthValue>
{
	/// <summary>
	/// When set, ParseValue raises any negative parsed length to zero instead of keeping it.
	/// </summary>
	private bool clampNegative;

	public AnimatedLength(SvgElement element, string attributeName, string typeName, bool clampNegative, AttributeKind kind)
		: base(element, attributeName, typeName, kind)
	{
		this.clampNegative = clampNegative;
	}

	internal override LengthBinder ParseValue(string value)
	{
		LengthBinder svgLength = base.ParseValue(value);

		// Example: with clampNegative true, a parsed value of -5 becomes 0; with it false, -5 is
		// returned as parsed.
		if (this.clampNegative && svgLength.BaseVal.Value < 0f)
			svgLength.BaseVal.Value = 0f;

		return svgLength;
	}

	protected override LengthBinder Create(LengthValue value, Func<LengthValue, LengthValue> transform)
	{
		return new LengthBinder(value, transform);
	}

	protected override void ApplyBaseValue(LengthValue baseValue)
	{
		// Copies through the string form into the existing binder's BaseVal, so the binder object
		// handed out by getters stays the same.
		GetTypedValue().BaseVal.ValueAsString = baseValue.ValueAsString;
	}
}
