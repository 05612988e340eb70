/*
 * Forwards drawing, clipping and transform calls to a GDI+ Graphics held in the graphics field.
 * The copy constructor shares that same Graphics, so a canvas made by CreateSubCanvas or Duplicate
 * draws onto the same target. Transforms are changed either through the Graphics transform methods
 * or by reading Graphics.Transform, editing that copy and assigning it back. The image methods can
 * fill the destination with a colour before drawing, and each one returns true. BuildPath turns
 * coordinate arrays into a winding-mode path and drops points that lie close together.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

internal class GdiCanvas : DrawingElement
{
	public static readonly object TrueValue = true;

	public static readonly object FalseValue = false;

	/// <summary>
	/// This Graphics object is shared with every canvas copied from this one, and every drawing and
	/// transform call is sent to it.
	/// </summary>
	protected internal Graphics graphics;

	protected int width;

	protected int height;

	protected PixelFormat pixelFormat = PixelFormat.Format32bppArgb;

	protected internal double scale;

	protected internal int initState;

	protected internal bool isVisible;

	private static bool traceEnabled;

	private static bool strictMode;

	private ElementMap elementMap;

	/// <summary>
	/// Copies size, pixel format and visibility, and reuses the same Graphics instance. Scale,
	/// initState and elementMap keep their default values.
	/// </summary>
	protected internal GdiCanvas(GdiCanvas a)
		: base(a)
	{
		width = a.width;
		height = a.height;
		pixelFormat = a.pixelFormat;
		isVisible = a.isVisible;
		graphics = a.graphics;
	}

	protected internal GdiCanvas()
	{
	}

	protected internal virtual void Attach(Graphics a)
	{
		graphics = a;
		initState = 1;
	}

	protected internal virtual DrawingElement CreateSubCanvas(float x, float y, float w, float h)
	{
		GdiCanvas canvas = new GdiCanvas(this);
		// The new canvas shares this canvas's Graphics, so the translation done by MoveTo is
		// applied to that same Graphics object.
		canvas.Attach(graphics);
		canvas.MoveTo(x, y);
		canvas.ClipRect(0.0, 0.0, w, h);
		return canvas;
	}

	internal override DrawingElement Duplicate()
	{
		return new GdiCanvas(this);
	}

	internal override void BeginClip()
	{
		// Disposes the Graphics, which any canvas copied from this one is also using.
		graphics.Dispose();
	}

	protected internal virtual bool ClearAndDrawImage(Image image, int dx, int dy, Color color, Graphics.DrawImageAbort callback)
	{
		// The filled area is the image's own Width by Height at dx,dy, and the image is then drawn
		// on top of it.
		using (SolidBrush brush = new SolidBrush(color)) graphics.FillRectangle(brush, dx, dy, image.Width, image.Height);
		graphics.DrawImage(image, dx, dy);
		return true;
	}

	protected internal virtual bool DrawImage3(Image image, int dx, int dy, Graphics.DrawImageAbort callback)
	{
		graphics.DrawImage(image, dx, dy);
		return true;
	}

	protected internal virtual bool ClearAndDrawImageScaled(Image image, int dx, int dy, int dWidth, int dHeight, Color color, Graphics.DrawImageAbort callback)
	{
		// The colour first passes through ToColorWrapper, which a subclass can override.
		// ClearAndDrawImage does not do this and uses the colour directly.
		using (SolidBrush brush = new SolidBrush(this.ToColorWrapper(color).Color)) graphics.FillRectangle(brush, dx, dy, dWidth, dHeight);
		graphics.DrawImage(image, dx, dy, dWidth, dHeight);
		return true;
	}

	protected internal virtual bool DrawImageScaled(Image image, int dx, int dy, int dWidth, int dHeight, Graphics.DrawImageAbort callback)
	{
		graphics.DrawImage(image, dx, dy, dWidth, dHeight);
		return true;
	}

	protected internal virtual bool ClearAndDrawImageRegion(Image image, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color color, Graphics.DrawImageAbort callback)
	{
		// Width and height are absolute differences and the rectangle starts at the smaller corner,
		// so it is never mirrored. dx1=10 and dx2=4 give x 4 with width 6.
		Rectangle dest = new Rectangle(Math.Min(dx1, dx2), Math.Min(dy1, dy2), Math.Abs(dx2 - dx1), Math.Abs(dy2 - dy1));
		using (SolidBrush brush = new SolidBrush(this.ToColorWrapper(color).Color)) graphics.FillRectangle(brush, dest);
		// The source rectangle keeps sx1,sy1 as its corner and uses absolute differences for its
		// size. For example, sx1=10 and sx2=4 read from x 10 with width 6. The units come from the
		// Graphics PageUnit.
		graphics.DrawImage(image, dest, sx1, sy1, Math.Abs(sx2 - sx1), Math.Abs(sy2 - sy1), graphics.PageUnit);
		return true;
	}

	protected internal virtual bool DrawImageRegion(Image image, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Graphics.DrawImageAbort callback)
	{
		// Uses the same destination and source rules as ClearAndDrawImageRegion, but with no fill
		// and no ImageAttributes.
		graphics.DrawImage(image, new Rectangle(Math.Min(dx1, dx2), Math.Min(dy1, dy2), Math.Abs(dx2 - dx1), Math.Abs(dy2 - dy1)), sx1, sy1, Math.Abs(sx2 - sx1), Math.Abs(sy2 - sy1), graphics.PageUnit, (ImageAttributes)null);
		return true;
	}

	internal override void FillRectangle(double x, double y, double w, double h)
	{
		// The shape is painted with the current fill brush, and the coordinates are narrowed from
		// double to float.
		graphics.FillRectangle(GetFill(), (float)x, (float)y, (float)w, (float)h);
	}

	internal override void AddPath(GraphicsPath gp)
	{
		if (gp != null)
		{
			// The path's region replaces the current clip rather than intersecting with it. A null
			// path leaves the clip as it was.
			graphics.Clip = new Region(gp);
		}
	}

	internal RectangleF GetClipBounds()
	{
		return graphics.ClipBounds;
	}

	internal override void DrawPath(GraphicsPath a)
	{
		graphics.DrawPath(GetOutlinePen(), a);
	}

	internal override void DrawImage2(Bitmap a, Matrix b, Color c)
	{
		// Graphics.Transform returns a copy, so saved keeps the original. Multiply prepends b to
		// the working copy, and the original transform is restored after the image is drawn at the
		// origin.
		Matrix saved = graphics.Transform;
		Matrix transform = graphics.Transform;
		transform.Multiply(b);
		graphics.Transform = transform;
		graphics.DrawImage(a, 0, 0);
		graphics.Transform = saved;
	}

	internal override void DrawText(string text, double x, double y)
	{
		// The text is remapped through the font's character map before it is drawn with the fill
		// brush.
		text = FontPatcher.ApplyCharacterMap(text, GetFont().GetCharacterMap());
		graphics.DrawString(text, GetFont().ToGdiFont(), GetFill(), (float)x, (float)y);
	}

	internal override void FillPath(GraphicsPath a)
	{
		graphics.FillPath(GetFill(), a);
	}

	internal override Matrix CreateMatrix()
	{
		return graphics.Transform;
	}

	internal override void ApplyMatrix(Matrix a)
	{
		graphics.Transform = a;
	}

	internal override void SetTransform(Matrix a)
	{
		ApplyMatrix(a);
	}

	internal override void Rotate(double angle)
	{
		// RotateTransform takes degrees, so radians are converted without rounding: 0.5 rad gives
		// 28.65.
		float num = (float)(angle * 57.29577951308232);
		graphics.RotateTransform(num);
	}

	internal override void RotateAround(double angle, double x, double y)
	{
		// Assigning the transform back is needed because editing the returned copy alone would
		// leave the Graphics unchanged.
		Matrix transform = graphics.Transform;
		// As in Rotate, the angle is converted from radians to degrees.
		transform.RotateAt((float)(angle * 57.29577951308232), new PointF((float)x, (float)y));
		graphics.Transform = transform;
	}

	internal override void LineTo(double x, double y)
	{
		// Scales later drawing along the axes. For example, x=2 and y=0.5 double widths and halve
		// heights.
		graphics.ScaleTransform((float)x, (float)y);
	}

	internal override void Shear(double shearX, double shearY)
	{
		Matrix transform = graphics.Transform;
		// Follows the same read, edit and assign-back pattern as RotateAround.
		transform.Shear((float)shearX, (float)shearY);
		graphics.Transform = transform;
	}

	internal override void MoveTo(double x, double y)
	{
		// Each translation adds to the current transform, so two MoveTo(5, 0) calls shift drawing
		// by 10 in x.
		graphics.TranslateTransform((float)x, (float)y);
	}

	protected internal virtual void RoundedRect(double x, double y, double w, double h)
	{
		// The casts truncate toward zero, so 2.9 becomes 2 and -1.5 becomes -1, before the int
		// overload is called.
		RoundedRect((int)x, (int)y, (int)w, (int)h);
	}

	protected internal virtual void ClipRect(double x, double y, double w, double h)
	{
		// Truncates the values in the same way as RoundedRect before calling the int overload.
		ClipRect((int)x, (int)y, (int)w, (int)h);
	}

	protected internal virtual ColorShade ToColorWrapper(Color a)
	{
		// Subclasses can override this hook to change how the colours used by the scaled and
		// region fills are produced.
		return ColorShade.FromColor(a);
	}

	[SpecialName]
	internal override bool CanEdit()
	{
		return isVisible;
	}

	internal void SetVisible2(bool a)
	{
		isVisible = a;
	}

	public override string ToString()
	{
		// When graphics is null, the middle part becomes empty and only the two looked-up strings
		// are joined.
		return StringTable5.Lookup(-845043324) + graphics?.ToString() + StringTable5.Lookup(-844753667);
	}

	internal static bool IsTraceEnabled()
	{
		return traceEnabled;
	}

	internal static bool IsStrictMode()
	{
		return strictMode;
	}

	protected internal virtual GraphicsPath BuildPath(double[] xs, double[] ys, int count, bool close)
	{
		// A count of zero or less returns an empty path, and count must not exceed the length of
		// either array.
		GraphicsPath graphicsPath = new GraphicsPath(FillMode.Winding);
		if (count > 0)
		{
			graphicsPath.StartFigure();
			PointF pointF = new PointF((float)xs[0], (float)ys[0]);
			// A closing point lying less than 1 unit from the first point in both axes is dropped,
			// so CloseFigure draws that edge itself.
			if (close && Math.Abs(xs[count - 1] - (double)pointF.X) < 1.0 && Math.Abs(ys[count - 1] - (double)pointF.Y) < 1.0)
			{
				count--;
			}
			for (int i = 1; i < count; i++)
			{
				// A point is skipped when it lies within 1 unit of the last kept point in both x
				// and y. For example, points (0,0), (0.5,0.5) and (5,0) give one line from (0,0)
				// to (5,0).
				if (!(Math.Abs(xs[i] - (double)pointF.X) <= 1.0) || !(Math.Abs(ys[i] - (double)pointF.Y) <= 1.0))
				{
					PointF pointF2 = new PointF((float)xs[i], (float)ys[i]);
					graphicsPath.AddLine(pointF, pointF2);
					pointF = pointF2;
				}
			}
			if (close)
			{
				graphicsPath.CloseFigure();
			}
		}
		return graphicsPath;
	}

	static GdiCanvas()
	{
		TrueValue = true;
		FalseValue = false;
		traceEnabled = false;
		strictMode = false;
	}
}
