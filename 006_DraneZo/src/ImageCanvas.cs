/*
 * Draws polylines, Bezier curves, text and embedded images onto one in-memory bitmap. The bitmap
 * starts at 1×1 and grows on demand. Before drawing, each drawing call except DrawImage calls
 * EnsureSize with the extent it needs. A new, larger bitmap is filled with the fill brush and the
 * old picture is copied onto it, so earlier drawing is kept. DrawCaption draws nothing. It only
 * records the caption text and location for Link. GetBytes exports the current surface as BMP
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

internal sealed class ImageCanvas : RenderContext7
{
	private PositionedText link;

	private string text = string.Empty;

	/// <summary>
	/// Replaced, never resized, whenever a drawing needs more room. Code holding an older reference
	/// from Bitmap() keeps the old image.
	/// </summary>
	private Image surface = new Bitmap(1, 1);

	private Brush fillBrush = new SolidBrush(Color.White);

	private Pen pen = new Pen(Color.Black, 2f);

	public ImageCanvas(RenderContext7 parent)
		: base(parent)
	{
	}

	public Image Bitmap()
	{
		return this.surface;
	}

	public Brush FillBrush()
	{
		return this.fillBrush;
	}

	public Pen Pen()
	{
		return this.pen;
	}

	public void SetPen(Pen value)
	{
		pen = value;
	}

	public SizeF Size()
	{
		return surface.Size;
	}

	public string Text()
	{
		return this.text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public PositionedText Link()
	{
		return this.link;
	}

	public void SetLink(PositionedText value)
	{
	}

	public byte[] GetBytes()
	{
		return TwipsConverter.ToBmpBytes(surface);
	}

	/// <summary>
	/// Grows only when the width or height is exceeded. Each side becomes the larger of the
	/// requested and current values plus 5. For example, a 100×50 surface asked for 120×40 becomes
	/// 125×55.
	/// </summary>
	private void EnsureSize(SizeF size)
	{
		if (!(size.Width > surface.Width) && !(size.Height > surface.Height))
		{
			return;
		}
		Bitmap bitmap = new Bitmap(Convert.ToInt32((size.Width > surface.Width) ? size.Width : ((float)surface.Width)) + 5, Convert.ToInt32((size.Height > surface.Height) ? size.Height : ((float)surface.Height)) + 5);
		Graphics graphics = Graphics.FromImage(bitmap);
		try
		{
			// The new bitmap is filled first, so the area outside the old picture uses the fill
			// colour (white by default).
			graphics.FillRectangle(fillBrush, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			graphics.DrawImage(surface, 0, 0);
		}
		finally
		{
			graphics.Dispose();
		}
		surface = bitmap;
	}

	public override void DrawPolyline(List<PointF> points)
	{
		SizeF size = TwipsConverter.GetBoundingSize(points);
		EnsureSize(size);
		Graphics graphics = Graphics.FromImage(surface);
		try
		{
			// Graphics.DrawLines needs an array, so the list is copied.
			PointF[] array = new PointF[points.Count];
			for (int i = 0; i <= points.Count - 1; i++)
			{
				array[i] = points[i];
			}
			graphics.DrawLines(pen, array);
		}
		finally
		{
			graphics.Dispose();
		}
	}

	public override void DrawQuad(PointF start, PointF control1, PointF control2, PointF end)
	{
		SizeF size = TwipsConverter.GetBoundingSize(start, control1, control2, end);
		EnsureSize(size);
		Graphics graphics = Graphics.FromImage(surface);
		try
		{
			graphics.DrawBezier(pen, start, control1, control2, end);
		}
		finally
		{
			graphics.Dispose();
		}
	}

	public override void DrawText(TextFont font, ColorValue9 textColor, ColorValue9 backColor, PointF location, string value, SizeF size, float angle, string tag)
	{
		Brush brush = null;
		// The needed extent is the text size measured from the location, rounded to whole pixels.
		EnsureSize(new Size(Convert.ToInt32(size.Width + location.X), Convert.ToInt32(size.Height + location.Y)));
		Graphics graphics = Graphics.FromImage(surface);
		try
		{
			SolidBrush solidBrush = new SolidBrush(textColor.ToDrawingColor());
			brush = solidBrush;
			graphics.DrawString(value, FontFactory4.CreateFontFromName(font.GetFontName(), font.GetSize(), font.GetStyle()), brush, location);
		}
		finally
		{
			graphics.Dispose();
			if (brush != null)
			{
				brush.Dispose();
			}
		}
	}

	public override void DrawCaption(PointF location, string caption)
	{
		link = new PositionedText();
		link.Text = caption;
		link.Location = location;
	}

	/// <summary>
	/// Decodes the bytes as an image and draws it at its own pixel size at the location. Unlike the
	/// other drawing calls, it does not grow the surface itself.
	/// </summary>
	public override void DrawImage(SizeF size, PointF location, byte[] data, CropMargins margins, string name)
	{
		Image image = null;
		MemoryStream stream = null;
		Graphics graphics = Graphics.FromImage(surface);
		try
		{
			stream = new MemoryStream(data);
			Image image2 = Image.FromStream(stream);
			image = image2;
			graphics.DrawImage(image, location.X, location.Y, image.Width, image.Height);
		}
		finally
		{
			graphics.Dispose();
			if (image != null)
			{
				image.Dispose();
			}
			if (stream != null)
			{
				stream.Dispose();
			}
		}
	}

	/// <summary>
	/// Grows this surface to the other canvas's size first, then paints that canvas's BMP export at
	/// the origin.
	/// </summary>
	public override void DrawCanvas(ImageCanvas canvas)
	{
		EnsureSize(canvas.Size());
		DrawImage(canvas.Size(), new PointF(0f, 0f), canvas.GetBytes(), null, null);
	}
}
