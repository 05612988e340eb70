/*
 * Draws text in layers: an optional shadow, an optional outline and a main fill, each an
 * ITextDrawer chosen by the setup methods. The Draw and Fill overloads pick the main drawer, and
 * Fill also supplies the outline drawer. The shadow, blur and reflection setters replace the
 * shadow and highlight drawers and store the offset. Setters only store state and the DrawString
 * overloads read it, so setup must come before drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Aspose.Cells;

internal sealed class TextEffectPainter : IGraphicsPainter
{
	/// <summary>
	/// The main text drawer. The overloads that report a size call it without a null check, so one
	/// of the Draw or Fill setups must run first.
	/// </summary>
	protected ITextDrawer primaryFill;

	protected ITextDrawer shadowFill;

	protected ITextDrawer highlightFill;

	protected Bitmap background;

	/// <summary>
	/// Set only by the Fill overloads. DrawString with a Point uses it whenever SetAntialias has
	/// turned outlineEnabled on, so SetAntialias(true) needs an earlier Fill.
	/// </summary>
	protected ITextDrawer outlineBrush;

	protected Color shadowColor;

	protected System.Drawing.Point offset;

	/// <summary>
	/// Set by SetSmooth, not by the shadow setters, so a shadow configured by Draw, SetBlurShadow
	/// or SetReflection is drawn only after SetSmooth(true).
	/// </summary>
	protected bool shadowEnabled;

	protected bool blurEnabled;

	protected bool outlineEnabled;

	protected int blurRadius;

	protected bool reflectionEnabled;

	public TextEffectPainter()
	{
		primaryFill = null;
		shadowFill = null;
		highlightFill = null;
		background = null;
		shadowColor = Color.FromArgb(0, 0, 0);
		shadowEnabled = false;
		blurEnabled = false;
		blurRadius = 2;
	}

	public void Draw(Color fillColor, Color lineColor, int lineWidth)
	{
		SolidTextPainter painter = new SolidTextPainter();
		painter.ahys(fillColor, lineColor, lineWidth);
		primaryFill = painter;
	}

	public void Draw(Brush fillBrush, Color lineColor, int lineWidth)
	{
		SolidTextPainter painter = new SolidTextPainter();
		painter.ahys(fillBrush, lineColor, lineWidth);
		primaryFill = painter;
	}

	/// <summary>
	/// Uses an outlined painter for the text and a TextOutlinePainter with the same colours and
	/// width for the outline layer.
	/// </summary>
	public void Fill(Color fillColor, Color lineColor, int lineWidth)
	{
		OutlinedTextPainter painter = new OutlinedTextPainter();
		painter.ConfigureColor(fillColor, lineColor, lineWidth);
		primaryFill = painter;
		TextOutlinePainter outline = new TextOutlinePainter();
		outline.sbl(fillColor, lineColor, lineWidth);
		outlineBrush = outline;
	}

	public void Fill(Brush fillBrush, Color lineColor, int lineWidth)
	{
		OutlinedTextPainter painter = new OutlinedTextPainter();
		painter.ConfigureBrush(fillBrush, lineColor, lineWidth);
		primaryFill = painter;
		TextOutlinePainter outline = new TextOutlinePainter();
		outline.sbl(fillBrush, lineColor, lineWidth);
		outlineBrush = outline;
	}

	public void Draw(Color firstColor, Color secondColor, Color lineColor, int firstValue, int secondValue)
	{
		GradientTextPainter painter = new GradientTextPainter();
		painter.mts(firstColor, secondColor, lineColor, firstValue, secondValue);
		primaryFill = painter;
	}

	public void Draw(Brush fillBrush, Color secondColor, Color lineColor, int firstValue, int secondValue)
	{
		GradientTextPainter painter = new GradientTextPainter();
		painter.mts(fillBrush, secondColor, lineColor, firstValue, secondValue);
		primaryFill = painter;
	}

	/// <summary>
	/// Stores the caller's Bitmap reference, so later changes to that bitmap show through here.
	/// </summary>
	public void Draw(Bitmap image)
	{
		background = image;
	}

	/// <summary>
	/// The Graphics and SolidBrush created here are disposed once the fill is done.
	/// </summary>
	public void Draw(Color color, int width, int height)
	{
		// The Bitmap constructor throws ArgumentException when width or height is zero or
		// negative; any earlier background reference is replaced.
		background = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(background))
		using (SolidBrush brush = new SolidBrush(color))
		{
			graphics.FillRectangle(brush, 0, 0, background.Width, background.Height);
		}
	}

	/// <summary>
	/// Clears only the shadow and highlight drawers; the main fill, outline, offset and flags stay.
	/// With shadowFill null, the plain DrawString overloads skip the shadow even when shadowEnabled
	/// is true.
	/// </summary>
	public void Reset()
	{
		highlightFill = null;
		shadowFill = null;
	}

	public void SetSmooth(bool enabled)
	{
		shadowEnabled = enabled;
	}

	public void SetAntialias(bool enabled)
	{
		outlineEnabled = enabled;
	}

	public void Draw(Color color, int lineWidth, System.Drawing.Point shadowOffset)
	{
		OutlinedTextPainter shadow = new OutlinedTextPainter();
		// The shadow's fill has alpha 0, so only its lines show, in the given colour and width.
		// The highlight is the reverse: a white fill with a transparent, zero-width line.
		shadow.ConfigureColor(Color.FromArgb(0, 0, 0, 0), color, lineWidth);
		shadowColor = color;
		OutlinedTextPainter highlight = new OutlinedTextPainter();
		highlight.ConfigureColor(Color.FromArgb(255, 255, 255), Color.FromArgb(0, 0, 0, 0), 0);
		highlightFill = highlight;
		offset = shadowOffset;
		shadowFill = shadow;
		blurEnabled = false;
	}

	public void SetBlurShadow(Color color, int radius, System.Drawing.Point shadowOffset)
	{
		BlurredTextPainter shadow = new BlurredTextPainter();
		shadow.Configure(Color.FromArgb(0, 0, 0, 0), color, radius, true);
		shadowColor = color;
		BlurredTextPainter highlight = new BlurredTextPainter();
		// The highlight keeps the shadow colour's alpha, with red, green and blue set to 255.
		highlight.Configure(Color.FromArgb((int)color.A, 255, 255, 255), Color.FromArgb(0, 0, 0, 0), 0, true);
		highlightFill = highlight;
		offset = shadowOffset;
		shadowFill = shadow;
		blurEnabled = true;
		reflectionEnabled = false;
		blurRadius = radius;
	}

	public void SetReflection(Color color, int radius, System.Drawing.Point shadowOffset)
	{
		OutlinedTextRenderer reflection = new OutlinedTextRenderer();
		// The reflection drawer takes color for both colour arguments and also receives the
		// offset's X and Y, unlike the plain and blurred shadows.
		reflection.Configure(color, color, radius, shadowOffset.X, shadowOffset.Y);
		shadowColor = color;
		OutlinedTextRenderer highlight = new OutlinedTextRenderer();
		highlight.Configure(Color.FromArgb((int)color.A, 255, 255, 255), Color.FromArgb(0, 0, 0, 0), 0, shadowOffset.X, shadowOffset.Y);
		highlightFill = highlight;
		offset = shadowOffset;
		shadowFill = reflection;
		reflectionEnabled = true;
		blurEnabled = false;
		blurRadius = radius;
	}

	public bool DrawString(RenderContext context, FontFamily fontFamily, FontStyle fontStyle, int size, string text, System.Drawing.Point origin, StringFormat format)
	{
		// Layers are drawn in the order shadow, outline, then main text, so each later layer
		// paints over the earlier ones. Shadow and outline are shifted by offset, and their
		// results are ignored.
		if (shadowEnabled && shadowFill != null)
		{
			shadowFill.DrawString(context, fontFamily, fontStyle, size, text, new System.Drawing.Point(origin.X + offset.X, origin.Y + offset.Y), format);
		}
		if (outlineEnabled)
		{
			outlineBrush.DrawString(context, fontFamily, fontStyle, size, text, new System.Drawing.Point(origin.X + offset.X, origin.Y + offset.Y), format);
		}
		if (primaryFill != null)
		{
			return primaryFill.DrawString(context, fontFamily, fontStyle, size, text, origin, format);
		}
		// Returns false when no main drawer is set, even though the shadow or outline may already
		// have been drawn.
		return false;
	}

	/// <summary>
	/// Works like the Point overload but has no outline layer; the shadow rectangle is moved by
	/// offset and keeps its size.
	/// </summary>
	public bool DrawString(RenderContext context, FontFamily fontFamily, FontStyle fontStyle, int size, string text, Rectangle bounds, StringFormat format)
	{
		if (shadowEnabled && shadowFill != null)
		{
			shadowFill.DrawString(context, fontFamily, fontStyle, size, text, new Rectangle(bounds.X + offset.X, bounds.Y + offset.Y, bounds.Width, bounds.Height), format);
		}
		if (primaryFill != null)
		{
			return primaryFill.DrawString(context, fontFamily, fontStyle, size, text, bounds, format);
		}
		return false;
	}

	public bool DrawString(RenderContext context, FontFamily fontFamily, FontStyle fontStyle, int size, string text, System.Drawing.Point origin, StringFormat format, ref float width, ref float height)
	{
		float textWidth = 0f;
		float textHeight = 0f;
		// On failure, width and height are left as the caller passed them.
		if (!primaryFill.DrawString(context, fontFamily, fontStyle, size, text, origin, format, ref textWidth, ref textHeight))
		{
			return false;
		}
		float shadowWidth = 0f;
		float shadowHeight = 0f;
		if (shadowEnabled)
		{
			// The shadow is sized at the same origin as the text, and the offset is added
			// afterwards only when MeasureHelper.avil converts it.
			if (shadowFill.DrawString(context, fontFamily, fontStyle, size, text, origin, format, ref shadowWidth, ref shadowHeight))
			{
				float offsetX = 0f;
				float offsetY = 0f;
				if (MeasureHelper.avil(context, offset.X, offset.Y, ref offsetX, ref offsetY))
				{
					shadowWidth += offsetX;
					shadowHeight += offsetY;
				}
			}
			else
			{
				return false;
			}
		}
		// Picks the text size if it is larger than the shadow in either dimension, otherwise the
		// shadow size. Text of 100x20 against a shadow of 98x22 gives 100x20, because the width
		// alone decides.
		if (textWidth > shadowWidth || textHeight > shadowHeight)
		{
			width = textWidth;
			height = textHeight;
		}
		else
		{
			width = shadowWidth;
			height = shadowHeight;
		}
		return true;
	}

	/// <summary>
	/// Follows the same sizing rules as the Point overload, with bounds passed unshifted to both
	/// the main drawer and the shadow drawer.
	/// </summary>
	public bool DrawString(RenderContext context, FontFamily fontFamily, FontStyle fontStyle, int size, string text, Rectangle bounds, StringFormat format, ref float width, ref float height)
	{
		float textWidth = 0f;
		float textHeight = 0f;
		if (!primaryFill.DrawString(context, fontFamily, fontStyle, size, text, bounds, format, ref textWidth, ref textHeight))
		{
			return false;
		}
		float shadowWidth = 0f;
		float shadowHeight = 0f;
		if (shadowEnabled)
		{
			if (shadowFill.DrawString(context, fontFamily, fontStyle, size, text, bounds, format, ref shadowWidth, ref shadowHeight))
			{
				float offsetX = 0f;
				float offsetY = 0f;
				if (MeasureHelper.avil(context, offset.X, offset.Y, ref offsetX, ref offsetY))
				{
					shadowWidth += offsetX;
					shadowHeight += offsetY;
				}
			}
			else
			{
				return false;
			}
		}
		if (textWidth > shadowWidth || textHeight > shadowHeight)
		{
			width = textWidth;
			height = textHeight;
		}
		else
		{
			width = shadowWidth;
			height = shadowHeight;
		}
		return true;
	}
}
