/*
 * Value type holding a box's resolved position offsets, margin, padding and border. Each of the
 * four is wrapped in a cached result obtained through a provider instance. The style constructor
 * reads every side from a CSS declaration and resolves it against the node options. The paired
 * getters unwrap a value, and the setters replace a wrapper only when the new value differs.
 * Equality compares the four wrappers, while the hash combines their unwrapped values.
 */
using System;

internal struct Cursor3 : IEquatable<Cursor3>
{
	private CachedResult<RectangleQuad> position;

	private CachedResult<RectangleQuad> margin;

	private CachedResult<RectangleQuad> padding;

	private CachedResult<ShapeStyle2> border;

	/// <summary>
	/// Copies each of the four cached wrappers from another cursor.
	/// </summary>
	public Cursor3(Cursor3 other)
	{
		position = other.position;
		margin = other.margin;
		padding = other.padding;
		border = other.border;
	}

	public Cursor3(NodeOptions options, CssStyleDeclaration style)
	{
		// Sides are passed in top, right, bottom, left order, and the margin and padding quads
		// below use the same order.
		position = InstanceProvider2.GetInstance().Get(new RectangleQuad(CssValue.Resolve(style.GetValueByKey(ValueKind2.Top), options, true), CssValue.Resolve(style.GetValueByKey(ValueKind2.Right), options, true), CssValue.Resolve(style.GetValueByKey(ValueKind2.Bottom), options, true), CssValue.Resolve(style.GetValueByKey(ValueKind2.Left), options, true)));
		margin = InstanceProvider2.GetInstance().Get(new RectangleQuad(CssValue.Resolve(style.GetValueByKey(ValueKind2.MarginTop), options, true), CssValue.Resolve(style.GetValueByKey(ValueKind2.MarginRight), options, true), CssValue.Resolve(style.GetValueByKey(ValueKind2.MarginBottom), options, true), CssValue.Resolve(style.GetValueByKey(ValueKind2.MarginLeft), options, true)));
		padding = InstanceProvider2.GetInstance().Get(new RectangleQuad(CssValue.Resolve(style.GetValueByKey(ValueKind2.PaddingTop), options, true), CssValue.Resolve(style.GetValueByKey(ValueKind2.PaddingRight), options, true), CssValue.Resolve(style.GetValueByKey(ValueKind2.PaddingBottom), options, true), CssValue.Resolve(style.GetValueByKey(ValueKind2.PaddingLeft), options, true)));
		// Border sides are built in left, right, top, bottom order, unlike the quads above. Each
		// side is made from a style, an RGB color and a resolved width, and the four corner radii
		// follow. The casts expect every border color to be a primitive CSS value.
		border = SharedInstanceProvider.GetInstance().Get(new ShapeStyle2(new ColorOffsetStyle(NodeOptions.dyku(style.GetValueByKey(ValueKind2.BorderLeftStyle)), ((CssPrimitiveValue)style.GetValueByKey(ValueKind2.BorderLeftColor)).GetRGBColorValue().egdz(), CssValue.Resolve(NodeOptions.NormalizeDisplayValue(style.GetValueByKey(ValueKind2.BorderLeftWidth)), options, true)), new ColorOffsetStyle(NodeOptions.dyku(style.GetValueByKey(ValueKind2.BorderRightStyle)), ((CssPrimitiveValue)style.GetValueByKey(ValueKind2.BorderRightColor)).GetRGBColorValue().egdz(), CssValue.Resolve(NodeOptions.NormalizeDisplayValue(style.GetValueByKey(ValueKind2.BorderRightWidth)), options, true)), new ColorOffsetStyle(NodeOptions.dyku(style.GetValueByKey(ValueKind2.BorderTopStyle)), ((CssPrimitiveValue)style.GetValueByKey(ValueKind2.BorderTopColor)).GetRGBColorValue().egdz(), CssValue.Resolve(NodeOptions.NormalizeDisplayValue(style.GetValueByKey(ValueKind2.BorderTopWidth)), options, true)), new ColorOffsetStyle(NodeOptions.dyku(style.GetValueByKey(ValueKind2.BorderBottomStyle)), ((CssPrimitiveValue)style.GetValueByKey(ValueKind2.BorderBottomColor)).GetRGBColorValue().egdz(), CssValue.Resolve(NodeOptions.NormalizeDisplayValue(style.GetValueByKey(ValueKind2.BorderBottomWidth)), options, true)), ResolveRadius(style.GetValueByKey(ValueKind2.BorderTopLeftRadius), options), ResolveRadius(style.GetValueByKey(ValueKind2.BorderTopRightRadius), options), ResolveRadius(style.GetValueByKey(ValueKind2.BorderBottomLeftRadius), options), ResolveRadius(style.GetValueByKey(ValueKind2.BorderBottomRightRadius), options)));
	}

	/// <summary>
	/// Returns the unwrapped position quad.
	/// </summary>
	internal RectangleQuad GetFillBrush()
	{
		ref Cursor3 reference = ref this;
		
		return reference.position.apdl();
	}

	/// <summary>
	/// Swaps the wrapper only when the new quad differs, so assigning an equal value keeps the
	/// existing cached instance.
	/// </summary>
	internal void SetFillBrush(RectangleQuad value)
	{
		if (!position.apdl().Equals(value))
		{
			position = InstanceProvider2.GetInstance().Get(value);
		}
	}

	/// <summary>
	/// Returns the unwrapped margin quad.
	/// </summary>
	internal RectangleQuad GetStrokeBrush()
	{
		ref Cursor3 reference = ref this;
		
		return reference.margin.apdl();
	}

	internal void SetStrokeBrush(RectangleQuad value)
	{
		if (!margin.apdl().Equals(value))
		{
			margin = InstanceProvider2.GetInstance().Get(value);
		}
	}

	/// <summary>
	/// Returns the unwrapped padding quad.
	/// </summary>
	internal RectangleQuad GetTextBrush()
	{
		ref Cursor3 reference = ref this;
		
		return reference.padding.apdl();
	}

	internal void SetTextBrush(RectangleQuad value)
	{
		if (!padding.apdl().Equals(value))
		{
			padding = InstanceProvider2.GetInstance().Get(value);
		}
	}

	/// <summary>
	/// Returns the unwrapped border description, which comes from a different provider than the
	/// three quads.
	/// </summary>
	internal ShapeStyle2 GetFontSet()
	{
		ref Cursor3 reference = ref this;
		
		return reference.border.apdl();
	}

	internal void SetFontSet(ShapeStyle2 value)
	{
		if (!border.apdl().Equals(value))
		{
			border = SharedInstanceProvider.GetInstance().Get(value);
		}
	}

	/// <summary>
	/// A null or any object that is not a Cursor3 is unequal.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (obj is Cursor3)
		{
			ref Cursor3 reference = ref this;
			
			return reference.Equals((Cursor3)obj);
		}
		return false;
	}

	/// <summary>
	/// Compares the wrappers themselves, starting with position and stopping at the first mismatch.
	/// </summary>
	public bool Equals(Cursor3 other)
	{
		ref Cursor3 reference = ref this;
		
		if (reference.position.Equals(other.position))
		{
			ref Cursor3 reference2 = ref this;
			
			if (reference2.margin.Equals(other.margin) && padding.Equals(other.padding))
			{
				return border.Equals(other.border);
			}
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Seeds with 391 and multiplies by 23 per field. If all four hashes are 0, the result is
		// 391*23*23*23 = 4,757,297; larger values wrap on overflow in the default unchecked
		// context.
		return (((391 + position.apdl().GetHashCode()) * 23 + margin.apdl().GetHashCode()) * 23 + padding.apdl().GetHashCode()) * 23 + border.apdl().GetHashCode();
	}

	/// <summary>
	/// Treats each radius as a two-item CSS list and resolves item 0 and item 1 into one pair; the
	/// cast throws if the value is not a list.
	/// </summary>
	private static EndpointPair ResolveRadius(CssValue3 value, NodeOptions options)
	{
		CssValueList list = (CssValueList)value;
		return new EndpointPair(CssValue.Resolve(list[0], options), CssValue.Resolve(list[1], options));
	}
}
