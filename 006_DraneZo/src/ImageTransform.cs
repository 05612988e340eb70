/*
 * Holds alignment, wrap mode, per-axis scale and offset for an image fill, and Render applies them
 * in a fixed order: wrap mode, then scale, then alignment shift, then offset. Every step appends
 * to the fill's transform, so the translations of the later steps act after scaling and are not
 * scaled themselves. CreateCopy builds a new instance carrying the same six settings.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ImageTransform : ShapeBase {
	private AlignmentMode3 alignment;
	private double offsetX;
	private ExtendMode wrapMode;
	private double offsetY;

	/// <summary>
	/// Both scales start at 1, so a new instance changes the size only through the DPI conversion
	/// in ApplyScale.
	/// </summary>
	private ScaledCoordinate scaleX = ScaledCoordinate.FromValue(1d);
	private ScaledCoordinate scaleY = ScaledCoordinate.FromValue(1d);

	public ImageTransform() {
	}

	public ShapeBase CreateCopy() {
		ImageTransform copy = new ImageTransform();
		copy.SetAlignment(GetAlignment());
		copy.SetOffsetX(GetOffsetX());
		copy.SetScaleX(GetScaleX());
		copy.SetOffsetY(GetOffsetY());
		copy.SetScaleY(GetScaleY());
		copy.SetWrapMode(GetWrapMode());
		return copy;
	}

	public void Render(ImageFill2 fill, RenderContext6 context, ScaledBounds bounds) {
		ApplyWrapMode(fill);
		ApplyScale(fill, bounds);
		ApplyAlignment(fill, context, bounds);
		ApplyOffset(fill);
	}

	private void ApplyAlignment(ImageFill2 fill, RenderContext6 context, ScaledBounds bounds) {
		// The image size is the rounded bounds scaled by scaleX and scaleY and placed at the
		// origin; the area is the context bounds moved to the origin, so only its size matters.
		// For example, an area 200 wide and a scaled image 100 wide give dx 50 for TopCenter and
		// 100 for TopRight.
		RectangleF imageRect = new RectangleF(0f, 0f, (float) bounds.GetRoundedWidth(), (float) bounds.GetRoundedHeight());
		TransformMatrix4 matrix = new TransformMatrix4();
		matrix.Scale((float) scaleX.GetValue(), (float) scaleY.GetValue());
		imageRect = matrix.TransformRect(imageRect);
		PointF imageCenter = RectCenter.GetCenter(imageRect);
		RectangleF area = context.GetBounds();
		area = new RectangleF(0f, 0f, area.Width, area.Height);
		PointF areaCenter = RectCenter.GetCenter(area);
		float dx = 0f;
		float dy = 0f;
		switch (GetAlignment()) {
		case AlignmentMode3.TopLeft:
			break;
		case AlignmentMode3.TopCenter:
			dx = areaCenter.X - imageCenter.X;
			break;
		case AlignmentMode3.TopRight:
			dx = area.Right - imageRect.Right;
			break;
		case AlignmentMode3.MiddleLeft:
			dy = areaCenter.Y - imageCenter.Y;
			break;
		case AlignmentMode3.MiddleCenter:
			dx = areaCenter.X - imageCenter.X;
			dy = areaCenter.Y - imageCenter.Y;
			break;
		case AlignmentMode3.MiddleRight:
			dy = areaCenter.Y - imageCenter.Y;
			dx = area.Right - imageRect.Right;
			break;
		case AlignmentMode3.BottomLeft:
			dy = area.Bottom - imageRect.Bottom;
			break;
		case AlignmentMode3.BottomCenter:
			dy = area.Bottom - imageRect.Bottom;
			dx = areaCenter.X - imageCenter.X;
			break;
		case AlignmentMode3.BottomRight:
			dy = area.Bottom - imageRect.Bottom;
			dx = area.Right - imageRect.Right;
			break;
		default:
			// Any value outside the nine listed alignments throws before the fill's transform is
			// touched.
			throw new ArgumentOutOfRangeException();
		}

		fill.GetTransform().Translate(dx, dy, MatrixOrder.Append);
	}

	private void ApplyScale(ImageFill2 fill, ScaledBounds bounds) {
		TransformMatrix4 matrix = new TransformMatrix4();
		// The first scale turns one pixel at the bounds' DPI into points, and the user scale then
		// multiplies on top of it.
		matrix.Scale((float) UnitConversion.PixelsToPointsAtDpi(1d, bounds.GetDpiX()), (float) UnitConversion.PixelsToPointsAtDpi(1d, bounds.GetDpiY()));
		matrix.Scale((float) scaleX.GetValue(), (float) scaleY.GetValue());
		fill.GetTransform().Multiply(matrix, MatrixOrder.Append);
	}

	private void ApplyWrapMode(ImageFill2 fill) {
		// Only the four tile modes set a wrap mode; any other value leaves the switch through the
		// default case and reaches the throw below.
		switch (GetWrapMode()) {
		default:
			break;
		case ExtendMode.Tile:
			fill.SetWrapMode(WrapMode.Tile);
			return;
		case ExtendMode.TileFlipX:
			fill.SetWrapMode(WrapMode.TileFlipX);
			return;
		case ExtendMode.TileFlipY:
			fill.SetWrapMode(WrapMode.TileFlipY);
			return;
		case ExtendMode.TileFlipXY:
			fill.SetWrapMode(WrapMode.TileFlipXY);
			return;
		}
		throw new ArgumentOutOfRangeException();
	}

	private void ApplyOffset(ImageFill2 fill) {
		TransformMatrix4 matrix = new TransformMatrix4();
		// Offsets are appended last, so they move the image in output units whatever the scale.
		matrix.Translate((float) GetOffsetX(), (float) GetOffsetY(), MatrixOrder.Append);
		fill.GetTransform().Multiply(matrix, MatrixOrder.Append);
	}

	public AlignmentMode3 GetAlignment() {
		return alignment;
	}

	public void SetAlignment(AlignmentMode3 value) {
		alignment = value;
	}

	public ExtendMode GetWrapMode() {
		return wrapMode;
	}

	public void SetWrapMode(ExtendMode value) {
		wrapMode = value;
	}

	public ScaledCoordinate GetScaleX() {
		return scaleX;
	}

	public void SetScaleX(ScaledCoordinate value) {
		scaleX = value;
	}

	public ScaledCoordinate GetScaleY() {
		return scaleY;
	}

	public void SetScaleY(ScaledCoordinate value) {
		scaleY = value;
	}

	public double GetOffsetX() {
		return offsetX;
	}

	public void SetOffsetX(double value) {
		offsetX = value;
	}

	public double GetOffsetY() {
		return offsetY;
	}

	public void SetOffsetY(double value) {
		offsetY = value;
	}
}
