/*
 * Disposable contract for reading drawing attributes: ICapStyle start and end values, brush and
 * pen resources, a font matrix, line spacing, direction, many ILayerKey positions and extents,
 * CssValue box, size, join, filter, mask and shadow, and angle, skew and radius as floats.
 */
using System;

internal interface IDataReader : IDisposable
{
	ICapStyle GetStartPoint();

	ICapStyle GetEndPoint();

	/// <summary>
	/// GetBrush and GetPen are the only members that take an argument, an IStreamDecoder; every
	/// other getter here is parameterless.
	/// </summary>
	ITypedResource GetBrush(IStreamDecoder decoder);

	ITypedResource GetPen(IStreamDecoder decoder);

	ITransformMatrix GetFont();

	ILayerKey GetTop();

	ILayerKey GetBottom();

	IStyleRef GetStyle();

	float GetLineSpacing();

	ILayoutInfo GetDirection();

	ILayerKey GetLeft();

	float[] GetValues();

	ILayerKey GetRight();

	ILayerKey GetInset();

	ILayerKey GetMargin();

	ILayerKey GetOffset();

	ILayerKey GetExtent();

	ILayerKey GetSpan();

	ILayerKey GetWidthValue();

	ILayerKey GetHeightValue();

	ILayerKey GetDepth();

	ILayerKey GetCenter();

	ILayerKey GetOrigin();

	CssValue GetBox();

	ILayerKey GetCorner();

	float GetAngle();

	float GetSkew();

	float GetRadius();

	CssValue GetSize();

	NodeKind42 GetGradient();

	NodeKind42 GetDash();

	NodeKind42 GetCap();

	CssValue GetJoin();

	tlb GetLayout();

	CssValue GetFilter();

	CssValue GetMask();

	CssValue GetShadow();

	IMatrixSource2 GetRenderer();
}
