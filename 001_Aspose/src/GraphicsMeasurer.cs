/*
 * Answers text and region measurement calls by forwarding each one to a System.Drawing Graphics.
 * Results therefore follow that Graphics' current page unit and transform, which PageUnit and
 * Transform read and set. The parameterless constructor makes a 1×1 Bitmap only to obtain a
 * Graphics with no display surface, while the other constructor wraps a caller's Graphics. Dispose
 * frees whatever objects are held, including a Graphics passed in by the caller.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal sealed class GraphicsMeasurer : ITextMeasurer, IDisposable {
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Bitmap bitmap;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Graphics graphics;

	internal GraphicsMeasurer() {
		bitmap = new Bitmap(1, 1);
		graphics = Graphics.FromImage(bitmap);
	}

	/// <summary>
	/// Here bitmap stays null, so Dispose releases only the supplied Graphics.
	/// </summary>
	internal GraphicsMeasurer(Graphics graphics) {
		this.graphics = graphics;
	}

	[SpecialName]
	public GraphicsUnit PageUnit() {
		return graphics.PageUnit;
	}

	[SpecialName]
	public void PageUnit(GraphicsUnit unit) {
		graphics.PageUnit = unit;
	}

	[SpecialName]
	public Matrix Transform() {
		return graphics.Transform;
	}

	[SpecialName]
	public void Transform(Matrix matrix) {
		graphics.Transform = matrix;
	}

	public RectangleF RegionBounds(Region region) {
		return region.GetBounds(graphics);
	}

	public bool IsRegionVisible(Region region) {
		return region.IsEmpty(graphics);
	}

	public float GetFontHeight(Font font) {
		return font.GetHeight(graphics);
	}

	/// <summary>
	/// Returns one Region for each range set on format with SetMeasurableCharacterRanges.
	/// </summary>
	public Region[] MeasureCharacterRanges(string text, Font font, RectangleF layout, StringFormat format) {
		return graphics.MeasureCharacterRanges(text, font, layout, format);
	}

	public SizeF MeasureString(string text, Font font) {
		return graphics.MeasureString(text, font);
	}

	public SizeF MeasureString(string text, Font font, SizeF layoutArea) {
		return graphics.MeasureString(text, font, layoutArea);
	}

	public SizeF MeasureString(string text, Font font, int width) {
		return graphics.MeasureString(text, font, width);
	}

	public SizeF MeasureString(string text, Font font, PointF origin, StringFormat format) {
		return graphics.MeasureString(text, font, origin, format);
	}

	public SizeF MeasureString(string text, Font font, SizeF layoutArea, StringFormat format) {
		return graphics.MeasureString(text, font, layoutArea, format);
	}

	public SizeF MeasureString(string text, Font font, int width, StringFormat format) {
		return graphics.MeasureString(text, font, width, format);
	}

	/// <summary>
	/// charactersFitted and linesFilled report how much of text fits inside layoutArea.
	/// </summary>
	public SizeF MeasureStringFit(string text, Font font, SizeF layoutArea, StringFormat format, out int charactersFitted, out int linesFilled) {
		return graphics.MeasureString(text, font, layoutArea, format, out charactersFitted, out linesFilled);
	}

	public float GetFontAscent(Font font) {
		return 0f;
	}

	public float GetFontDescent(Font font) {
		return 0f;
	}

	/// <summary>
	/// Fields are set to null after disposal, so a second Dispose call does nothing.
	/// </summary>
	public void Dispose() {
		if (graphics != null) {
			graphics.Dispose();
			graphics = null;
		}
		if (bitmap != null) {
			bitmap.Dispose();
			bitmap = null;
		}
	}
}
