/*
 * Keeps the current fill kind together with lazily created helpers for picture, gradient and hatch
 * fills, and hands out a Brush that matches that kind. Pattern brushes are rebuilt from the stored
 * hatch colours scaled by a brightness factor. Kinds not handled get a white SolidBrush.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class FillState
{
	private FillKind3 fillType = FillKind3.None;

	private PictureFill pictureFill;

	private HatchBrushWrapper hatchBrush;

	private AngleSetting angleSetting;

	public FillState()
	{
	}

	/// <summary>
	/// Returns the PictureFill that CreatePathBrushWith uses for Picture fills, creating it on
	/// first use.
	/// </summary>
	internal PictureFill GetGradientFill()
	{
		if (pictureFill == null)
		{
			pictureFill = new PictureFill();
		}
		return pictureFill;
	}

	/// <summary>
	/// Returns the AngleSetting that serves Gradient fills, creating it on first use.
	/// </summary>
	internal AngleSetting GetTextureFill()
	{
		if (angleSetting == null)
		{
			angleSetting = new AngleSetting();
		}
		return angleSetting;
	}

	internal FillKind3 GetFillType()
	{
		return fillType;
	}

	internal void SetFillType(FillKind3 kind)
	{
		fillType = kind;
	}

	internal void SetHatchFill(Color foreground, Color background, HatchStyle style)
	{
		fillType = FillKind3.Pattern;
		hatchBrush = new HatchBrushWrapper(style, foreground, background);
	}

	public Brush CreateBrush(FillDescriptor fill, GraphicsPath path, float offsetX, float offsetY)
	{
		switch (fillType)
		{
		case FillKind3.Gradient:
			return GetTextureFill().tgu(fill, path, offsetX, offsetY);
		case FillKind3.Picture:
		case FillKind3.Pattern:
			// Picture and Pattern fills ignore fill and the offsets and use the path brush at a
			// brightness of 1.
			return CreatePathBrush(path, false, 1f);
		default:
			return new SolidBrush(Color.White);
		}
	}

	public Brush CreateRectBrush(RectangleF rect)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(rect);
		return CreatePathBrush(graphicsPath, false, 1f);
	}

	public Brush CreatePathBrush(GraphicsPath path, bool useOutline, float brightness)
	{
		return CreatePathBrushWith(path, null, useOutline, brightness);
	}

	public Brush CreatePathBrushWith(GraphicsPath path, LinePen pen, bool useOutline, float brightness)
	{
		switch (fillType)
		{
		case FillKind3.Gradient:
			return GetTextureFill().tgu(path, pen, useOutline, brightness);
		// Pattern requires hatchBrush to have been set by SetHatchFill. Each RGB channel of both
		// colours is multiplied by brightness and truncated while alpha is kept, so R 200 at 0.5
		// gives 100. A factor that pushes a channel above 255 makes Color.FromArgb throw.
		case FillKind3.Pattern:
		{
			Color source = hatchBrush.GetForegroundColor();
			int red = (int)((float)(int)source.R * brightness);
			source = hatchBrush.GetForegroundColor();
			int green = (int)((float)(int)source.G * brightness);
			source = hatchBrush.GetForegroundColor();
			Color foreground = Color.FromArgb(source.A, red, green, (int)((float)(int)source.B * brightness));
			source = hatchBrush.GetBackgroundColor();
			int red2 = (int)((float)(int)source.R * brightness);
			source = hatchBrush.GetBackgroundColor();
			int green2 = (int)((float)(int)source.G * brightness);
			source = hatchBrush.GetBackgroundColor();
			Color background = Color.FromArgb(source.A, red2, green2, (int)((float)(int)source.B * brightness));
			return new HatchBrushWrapper(hatchBrush.GetHatchStyle(), foreground, background);
		}
		case FillKind3.Picture:
			return GetGradientFill().CreateBrush(path, brightness);
		default:
			return new SolidBrush(Color.White);
		}
	}
}
