/*
 * Measures strings, fonts and regions with a Graphics object on a private 1x1 bitmap, which is
 * enough because nothing is drawn. Before most measurements it copies the renderer's page unit and
 * scale onto that Graphics; RegionBounds also copies its transform, so results use the renderer's
 * coordinate space. The one Graphics is shared by every call, so these settings persist, and
 * GetFontHeight reads whatever unit the last call left. Dispose releases the Graphics before the
 * bitmap behind it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TextMeasurer : ITextMeasurer, IDisposable
{
	internal TextMeasurer(BitmapRenderer renderer)
	{
		this.renderer = renderer;
		this.bitmap = new Bitmap(1, 1);
		this.graphics = Graphics.FromImage(this.bitmap);
	}

	/// <summary>
	/// A value set here lasts only until the next measuring call overwrites it from the renderer.
	/// </summary>
	public GraphicsUnit PageUnit
	{
		get
		{
			return this.graphics.PageUnit;
		}
		set
		{
			this.graphics.PageUnit = value;
		}
	}

	public Matrix Transform
	{
		get
		{
			return this.graphics.Transform;
		}
		set
		{
			this.graphics.Transform = value;
		}
	}

	public RectangleF RegionBounds(Region region)
	{
		this.graphics.Transform = this.renderer.Transform();
		this.graphics.PageUnit = this.renderer.Unit();
		this.graphics.PageScale = this.renderer.PageScale();
		return region.GetBounds(this.graphics);
	}

	public float GetFontHeight(Font font)
	{
		return font.GetHeight(this.graphics);
	}

	public bool IsRegionVisible(Region region)
	{
		return region.IsEmpty(this.graphics);
	}

	/// <summary>
	/// Returns one Region per character range set on format, measured within layoutRect.
	/// </summary>
	public Region[] MeasureCharacterRanges(string text, Font font, RectangleF layoutRect, StringFormat format)
	{
		this.graphics.PageUnit = this.renderer.Unit();
		this.graphics.PageScale = this.renderer.PageScale();
		return this.graphics.MeasureCharacterRanges(text, font, layoutRect, format);
	}

	public SizeF MeasureString(string text, Font font)
	{
		this.graphics.PageUnit = this.renderer.Unit();
		this.graphics.PageScale = this.renderer.PageScale();
		return this.graphics.MeasureString(text, font);
	}

	/// <summary>
	/// Unlike the other overloads, this one uses StringFormat.GenericTypographic, which omits the
	/// padding GDI+ adds around text by default, so results can be narrower.
	/// </summary>
	public SizeF MeasureString(string text, Font font, SizeF layoutArea)
	{
		this.graphics.PageUnit = this.renderer.Unit();
		this.graphics.PageScale = this.renderer.PageScale();
		return this.graphics.MeasureString(text, font, layoutArea, StringFormat.GenericTypographic);
	}

	public SizeF MeasureString(string text, Font font, int width)
	{
		this.graphics.PageUnit = this.renderer.Unit();
		this.graphics.PageScale = this.renderer.PageScale();
		return this.graphics.MeasureString(text, font, width);
	}

	public SizeF MeasureString(string text, Font font, PointF origin, StringFormat format)
	{
		this.graphics.PageUnit = this.renderer.Unit();
		this.graphics.PageScale = this.renderer.PageScale();
		return this.graphics.MeasureString(text, font, origin, format);
	}

	public SizeF MeasureString(string text, Font font, SizeF layoutArea, StringFormat format)
	{
		this.graphics.PageUnit = this.renderer.Unit();
		this.graphics.PageScale = this.renderer.PageScale();
		return this.graphics.MeasureString(text, font, layoutArea, format);
	}

	public SizeF MeasureString(string text, Font font, int width, StringFormat format)
	{
		this.graphics.PageUnit = this.renderer.Unit();
		this.graphics.PageScale = this.renderer.PageScale();
		return this.graphics.MeasureString(text, font, width, format);
	}

	/// <summary>
	/// charactersFitted and linesFilled report how much of text fits inside layoutArea.
	/// </summary>
	public SizeF MeasureStringFit(string text, Font font, SizeF layoutArea, StringFormat format, out int charactersFitted, out int linesFilled)
	{
		this.graphics.PageUnit = this.renderer.Unit();
		this.graphics.PageScale = this.renderer.PageScale();
		return this.graphics.MeasureString(text, font, layoutArea, format, out charactersFitted, out linesFilled);
	}

	/// <summary>
	/// Null or empty text gives 0 by 0 without calling the renderer. Otherwise the renderer lays
	/// the text out for a fresh WorksheetCellModel, and both layout extents are converted with
	/// ConvertToPixelsAlt.
	/// </summary>
	public SizeF MeasureTextBounds(string text, Font font, float x, float y, float width, float height, StringFormat format)
	{
		if (string.IsNullOrEmpty(text))
		{
			return new SizeF(0f, 0f);
		}
		WorksheetCellModel model = new WorksheetCellModel();
		JustifiedLayout layout = this.renderer.PrepareTextLayout(model, text, font, null, x, y, width, height, format);
		return new SizeF(this.renderer.ConvertToPixelsAlt((float)layout.axpb), this.renderer.ConvertToPixelsAlt((float)layout.axpc));
	}

	public float GetFontAscent(Font font)
	{
		return 0f;
	}

	public float GetFontDescent(Font font)
	{
		return 0f;
	}

	[BoolFlag(true)]
	public void Dispose()
	{
		this.graphics.Dispose();
		this.bitmap.Dispose();
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private BitmapRenderer renderer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Graphics graphics;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Bitmap bitmap;
}
