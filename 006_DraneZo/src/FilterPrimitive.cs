/*
 * Resolves a width and height pair from explicit defaults, optional width and height values and an
 * aspect ratio, falling back to fitting a reference box to that ratio. ApplyFilterSize feeds an
 * element's current size and its filter primitive's cached and ranged values into that resolver
 * and writes the result back onto the element. FilterPrimitive is the base for primitives: it
 * caches one optional float and supplies default drawing, bounds and measuring behavior for
 * subclasses to override.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Linq;
using System.Diagnostics.Contracts;
using System.Drawing;

internal sealed class SizeResolver
{
	public static readonly CssValue LargeLength = (CssValue)225f;
	public static readonly CssValue SmallLength = (CssValue)112.5f;

	public static DirectionPair ResolveSize (float? width, float? height, CssValue ratio, CssValue defaultWidth, CssValue defaultHeight, CssValue ratioWidth, CssValue ratioHeight)
	{
		// Inherited defaults count as unset, so they drop to zero before the branches below.
		if (defaultWidth != CssValue.Zero && defaultWidth.IsInherit())
			defaultWidth = CssValue.Zero;
		if (defaultHeight != CssValue.Zero && defaultHeight.IsInherit())
			defaultHeight = CssValue.Zero;
		if (defaultWidth != CssValue.Zero && defaultHeight != CssValue.Zero)
			return new DirectionPair(defaultWidth, defaultHeight);
		// One known side derives the other through the ratio. Example: defaultWidth 200 with ratio
		// 2 gives height 100; with no ratio, a supplied height is used as a percentage, otherwise
		// ratioHeight.
		if (defaultWidth != CssValue.Zero)
		{
			return new DirectionPair(defaultWidth, ratio != CssValue.Zero ? defaultWidth / ratio : height.HasValue ? CssValue.FromPercent(height.Value) : ratioHeight);
		}
		if (defaultHeight != CssValue.Zero)
		{
			return new DirectionPair(ratio != CssValue.Zero ? defaultHeight * ratio : width.HasValue ? CssValue.FromPercent(width.Value) : ratioWidth, defaultHeight);
		}
		// With no defaults, any supplied width or height is promoted to a default and the size is
		// resolved again.
		if (width.HasValue || height.HasValue)
		{
			CssValue explicitWidth = width.HasValue ? (CssValue)width.GetValueOrDefault() : CssValue.Zero;
			CssValue explicitHeight = height.HasValue ? (CssValue)height.GetValueOrDefault() : CssValue.Zero;
			if (explicitWidth != CssValue.Zero || explicitHeight != CssValue.Zero)
				return SizeResolver.ResolveSize(width, height, ratio, explicitWidth, explicitHeight, ratioWidth, ratioHeight);
		}
		return SizeResolver.ResolveAspectSize(ratioWidth, ratioHeight, ratio);
	}

	public static DirectionPair ComputeAspectSize(CssValue ratioWidth, CssValue ratioHeight, CssValue ratio, bool height)
	{
		if (ratio == CssValue.Zero)
			return new DirectionPair(ratioWidth, ratioHeight);
		// The height flag flips the comparison. Example: box 300x150, ratio 1: 300 > 150, so false
		// gives (150, 150), fitting inside, and true gives (300, 300), covering.
		if (height ^ (ratioWidth > ratioHeight * ratio))
			return new DirectionPair(ratioHeight * ratio, ratioHeight);
		return new DirectionPair(ratioWidth, ratioWidth / ratio);
	}

	public static DirectionPair ResolveAspectSize(CssValue ratioWidth, CssValue ratioHeight, CssValue ratio)
	{
		return SizeResolver.ComputeAspectSize(ratioWidth, ratioHeight, ratio, false);
	}

	public static DirectionPair ResolveAspectSizeClamped(CssValue ratioWidth, CssValue ratioHeight, CssValue ratio)
	{
		return SizeResolver.ComputeAspectSize(ratioWidth, ratioHeight, ratio, true);
	}

	public static void ApplyFilterSize (IPropertySet element)
	{
		float? widthRef;
		// The primitive's ranged pair and cached value supply the inputs, and the element's
		// current Front and Host sizes serve as the defaults.
		FilterPrimitive meSizeStrategy = ((ILayoutState)element).GetMatrix();
		CssValue ratio = element.Style().GetAspectRatio();
		Tuple<float?, float?> wAndH = meSizeStrategy.ResolveRange(ratio);
		float? width = wAndH.Item1;
		widthRef = wAndH.Item2;
		float? height = meSizeStrategy.GetCachedValue();
		CssValue heightRef;
		if (height.HasValue)
			heightRef = (CssValue)height.GetValueOrDefault();
		else
			heightRef = CssValue.Zero;
		var computedSize = SizeResolver.ResolveSize(width, widthRef, heightRef, element.Front(), element.Host(), ratio, ratio);
		element.Front(computedSize.GetFirst());
		element.Host(computedSize.GetSecond());
	}
}

internal abstract partial class FilterPrimitive
{
	private float? cachedValue;

	protected FilterPrimitive ()
	{
		// Null means no cached value; ApplyFilterSize then passes zero in its place.
		this.SetCachedValue (null);
	}

	public float? GetCachedValue ()
	{
		return this.cachedValue;
	}

	public void SetCachedValue (float? height)
	{
		this.cachedValue = height;
	}

	public virtual bool IsSupported ()
	{
		return true;
	}

	public virtual bool RequiresCopy ()
	{
		return false;
	}

	public virtual IEnumerable<IPropertySet> GetChildren ()
	{
		return Enumerable.Empty<IPropertySet> ();
	}

	public virtual Tuple<float?, float?> ResolveRange (CssValue ratio)
	{
		// Converts the ratio to float and hands it to the float overload.
		return this.ResolveRange((float)ratio);
	}

	public virtual Tuple<float, float> ComputeBounds (float viewboxWidth, float viewboxHeight, Blend2 desiredRatio)
	{
		// Returns null unless overridden.
		return null;
	}

	public virtual float MeasureValue (IPropertySet element, float a)
	{
		return (float)element.Velocity2 ();
	}

	public virtual void RenderPrimitive(TextLayoutEngine3 context, IPropertySet element, TreeNode7 transform, float a, IPropertySet referenceElement, bool drawTopPart, List<SpriteDecorator> topDashedLines, List<SpriteDecorator> middleDashedLines, List<SpriteDecorator> bottomDashedLines)
	{
	}

	public virtual void Draw(PageRenderer4 painter, IBitmapContext elemParam, float x, float y, RenderOptions9 brush)
	{
	}

	public virtual void Draw(PageRenderer4 painter, IPrintSession elemParam, float x, float y, RenderOptions9 brush)
	{
	}

	public virtual void DrawClipped(PageRenderer4 painter, IPrintSession elemParam, float x, float y, RenderOptions9 brush, RectangleF? clipRect)
	{
		// A clip rectangle with non-zero Y shifts drawing up by that amount before Draw runs.
		// Example: Y 40 translates content by -40.
		if (clipRect.HasValue && clipRect.Value.Y != 0f)
			elemParam.GetGraphics().ApplyTransform(((IGraphicsFactory)painter.GetFactory()).SetMatrix(1f, 0f, 0f, 1f, 0f, -clipRect.Value.Y));

		this.Draw (painter, elemParam, x, y, brush);
	}

	public virtual void DrawWithOptions(PageRenderer4 painter, IPrintSession elemParam, float x, float y, RenderOptions9 brush, bool flipNode, TextLayoutEngine3 context)
	{
		// flipNode and context are ignored here; this draws exactly as Draw does.
		this.Draw (painter, elemParam, x, y, brush);
	}

	public virtual float GetBoundsX(TextLayoutEngine3 context, IPropertySet element, bool inversely)
	{
		return LayoutCalculator.ResolveFlexBasis(element, inversely);
	}

	public virtual float GetBoundsY(TextLayoutEngine3 context, IPropertySet element, bool inversely)
	{
		return LayoutCalculator.ResolveFlexSize(element, inversely);
	}
}
