/*
 * Captures fourteen style attributes read from a CSS declaration into one value whose equality and
 * hash cover every field, so it can serve as a key in hashed collections. The constructor fills
 * each field through a NodeOptions helper or straight from the declaration; the options argument
 * is not used. After that each field can be read or replaced through its get/set pair, but because
 * this is a struct, a setter changes only the copy it is called on, and a key must not be changed
 * while it sits in a hashed collection.
 */
using System;

internal struct StyleKey5 : IEquatable<StyleKey5>
{
	private OriginKind2 origin;

	private TargetKind target;

	private string identifier;

	private BoundsInfo bounds;

	private ItemKind style;

	private Alignment8 border;

	private AlignmentInfo alignment;

	private SpacingInfo spacing;

	private PaddingInfo padding;

	private MarginInfo2 margin;

	private Alignment7 shading;

	private AlignMode font;

	private ColorInfo color;

	private DirectionKind effects;

	public StyleKey5(NodeOptions options, CssStyleDeclaration declaration)
	{
		origin = NodeOptions.dyle(declaration);
		target = NodeOptions.ParseFloatValue(declaration);
		// The property value is cast to CssPrimitiveValue before its string is read, so a value of
		// any other type makes the cast throw.
		identifier = ((CssPrimitiveValue)declaration.GetPropertyCssValue(StringDecoder2.GetString(1580725767))).GetStringValue();
		bounds = NodeOptions.ParseFontStyle(declaration);
		style = NodeOptions.dymm(declaration);
		border = NodeOptions.dyma(declaration);
		alignment = NodeOptions.dylz(declaration);
		spacing = NodeOptions.dymj(declaration);
		padding = NodeOptions.ParseFlagSet(declaration);
		margin = NodeOptions.ParseFontFlags(declaration);
		// Text alignment and direction are first looked up by key in the declaration and then
		// converted, while the other helpers receive the whole declaration.
		shading = NodeOptions.dymy(declaration.GetValueByKey(ValueKind2.TextAlign));
		font = NodeOptions.dymn(declaration);
		color = NodeOptions.ParseBorderStyle(declaration);
		effects = NodeOptions.dymz(declaration.GetValueByKey(ValueKind2.Direction));
	}

	internal OriginKind2 GetOrigin()
	{
		return origin;
	}

	internal void SetOrigin(OriginKind2 value)
	{
		origin = value;
	}

	internal TargetKind GetTarget()
	{
		return target;
	}

	internal void SetTarget(TargetKind value)
	{
		target = value;
	}

	internal string GetIdentifier()
	{
		return identifier;
	}

	internal void SetIdentifier(string value)
	{
		identifier = value;
	}

	internal BoundsInfo GetBounds()
	{
		return bounds;
	}

	internal void SetBounds(BoundsInfo value)
	{
		bounds = value;
	}

	internal ItemKind GetStyle()
	{
		return style;
	}

	internal void SetStyle(ItemKind value)
	{
		style = value;
	}

	internal Alignment8 GetBorder()
	{
		return border;
	}

	internal void SetBorder(Alignment8 value)
	{
		border = value;
	}

	internal AlignmentInfo GetAlignment()
	{
		return alignment;
	}

	internal void SetAlignment(AlignmentInfo value)
	{
		alignment = value;
	}

	internal SpacingInfo GetSpacing()
	{
		return spacing;
	}

	internal void SetSpacing(SpacingInfo value)
	{
		spacing = value;
	}

	internal Alignment7 GetShading()
	{
		return shading;
	}

	internal void SetShading(Alignment7 value)
	{
		shading = value;
	}

	internal AlignMode GetFont()
	{
		return font;
	}

	internal void SetFont(AlignMode value)
	{
		font = value;
	}

	internal ColorInfo GetColor()
	{
		return color;
	}

	internal void SetColor(ColorInfo value)
	{
		color = value;
	}

	internal DirectionKind GetEffects()
	{
		return effects;
	}

	internal void SetEffects(DirectionKind value)
	{
		effects = value;
	}

	internal PaddingInfo GetPadding()
	{
		return padding;
	}

	internal void SetPadding(PaddingInfo value)
	{
		padding = value;
	}

	internal MarginInfo2 GetMargin()
	{
		return margin;
	}

	internal void SetMargin(MarginInfo2 value)
	{
		margin = value;
	}

	public override int GetHashCode()
	{
		// Every field but identifier enters as its byte cast, and a null identifier adds 0. For
		// example, origin 1 and target 2 give (1*397 ^ 2)*397 = 399*397 = 158403 before the
		// identifier's hash is XORed in. Values with the same byte form hash alike and are told
		// apart only by Equals.
		int hash = ((byte)origin * 397 ^ (byte)target) * 397;
		hash ^= identifier != null ? identifier.GetHashCode() : 0;
		hash = hash * 397 ^ (byte)bounds;
		hash = hash * 397 ^ (byte)style;
		hash = hash * 397 ^ (byte)border;
		hash = hash * 397 ^ (byte)alignment;
		hash = hash * 397 ^ (byte)spacing;
		hash = hash * 397 ^ (byte)padding;
		hash = hash * 397 ^ (byte)margin;
		hash = hash * 397 ^ (byte)shading;
		hash = hash * 397 ^ (byte)font;
		hash = hash * 397 ^ (byte)color;
		hash = hash * 397 ^ (byte)effects;
		return hash;
	}

	public override bool Equals(object obj)
	{
		// Null, or any object that is not a boxed StyleKey5, gives false; a boxed StyleKey5 is
		// unboxed and compared field by field.
		if (obj == null)
		{
			return false;
		}

		if (obj is StyleKey5)
		{
			return Equals((StyleKey5)obj);
		}

		return false;
	}

	public bool Equals(StyleKey5 other)
	{
		// identifier uses string ==, an ordinal, case-sensitive comparison under which two nulls
		// are equal.
		return origin == other.origin
			&& target == other.target
			&& identifier == other.identifier
			&& bounds == other.bounds
			&& style == other.style
			&& border == other.border
			&& alignment == other.alignment
			&& spacing == other.spacing
			&& padding == other.padding
			&& margin == other.margin
			&& shading == other.shading
			&& font == other.font
			&& color == other.color
			&& effects == other.effects;
	}
}
