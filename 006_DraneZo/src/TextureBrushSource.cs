/*
 * Builds a GDI+ TextureBrush from encoded image bytes and picks the tiling from a format string
 * that the constructor normalizes. CreateBrush decodes the bytes again on every call. For two of
 * the formats it first repeats the image along one axis across the graphics context's current clip
 * bounds, drawing into a new bitmap. It then applies the stored transform, which SetTransform can
 * replace, and a wrap mode; formats it does not recognize yield null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class TextureBrushSource : BrushBase4, IPatternTransform, ITransformTarget2, IShaderCapable, ITypedObject, IDisposable
{
	private byte[] imageData;

	private string format;

	private IGraphicsContext3 graphicsContext;

	private IMatrix transformMatrix;

	internal TextureBrushSource(IGraphicsContext3 context, byte[] data, string imageFormat)
	{
		imageData = data;
		// Trimming and lower-casing let the later comparisons with looked-up strings ignore
		// surrounding spaces and letter case.
		format = imageFormat.Trim().ToLower();
		TransformMatrix = new TransformMatrix3();
		graphicsContext = context;
	}

	public BrushKind Type => BrushKind.Texture;

	public bool SupportsShader => false;

	public IMatrix TransformMatrix
	{
		get
		{
			return transformMatrix;
		}
		set
		{
			transformMatrix = value;
		}
	}

	public void Dispose()
	{
	}

	public void SetTransform(AffineMatrix2 matrix)
	{
		TransformMatrix = new TransformMatrix3(matrix.A, matrix.B, matrix.C, matrix.D, matrix.E, matrix.F);
	}

	public Brush CreateBrush()
	{
		Bitmap bitmap = null;
		// The stream wraps the stored bytes and is disposed in the outer finally block on every
		// path, including the null return.
		MemoryStream stream = new MemoryStream(imageData);
		try
		{
			PatternTileMode wrapMode;
			if (format == StringTable5.Lookup(-844703226))
			{
				bitmap = new Bitmap(stream);
				wrapMode = PatternTileMode.Tile;
			}
			else if (format == StringTable5.Lookup(-844989224) || format == StringTable5.Lookup(-844989207))
			{
				Bitmap tile = new Bitmap(stream);
				try
				{
					wrapMode = PatternTileMode.Clamp;
					// The first of the two formats tiles horizontally, the other vertically.
					bool horizontal = format.Equals(StringTable5.Lookup(-844989224));
					RectangleF bounds = graphicsContext.GetClipBounds();
					// The origin is floored and the size rounded up, so a width of 10.2 becomes
					// 11. Only the size is used to build the bitmap, and tiling starts at 0.
					Rectangle rectangle = new Rectangle((int)Math.Floor(bounds.X), (int)Math.Floor(bounds.Y), (int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height));
					bitmap = new Bitmap(rectangle.Width, rectangle.Height);
					Graphics graphics = Graphics.FromImage(bitmap);
					try
					{
						graphics.PageUnit = GraphicsUnit.Pixel;
						graphics.PageScale = 1f;
						graphics.SmoothingMode = SmoothingMode.AntiAlias;
						int offset = 0;
						// Draws at least once. A tile 30 wide on a bitmap 100 wide is drawn at
						// offsets 0, 30, 60 and 90, and the last copy is cut off at the edge.
						do
						{
							graphics.DrawImage(tile, horizontal ? new PointF(offset, 0f) : new PointF(0f, offset));
							offset += horizontal ? tile.Width : tile.Height;
						}
						while (offset < (horizontal ? bitmap.Width : bitmap.Height));
					}
					finally
					{
						if (graphics != null)
						{
							((IDisposable)graphics).Dispose();
						}
					}
				}
				finally
				{
					((IDisposable)tile).Dispose();
				}
			}
			else if (format == StringTable5.Lookup(-844989190))
			{
				bitmap = new Bitmap(stream);
				wrapMode = PatternTileMode.Clamp;
			}
			else
			{
				// Unrecognized formats return here, before any brush is built.
				return null;
			}
			TextureBrush textureBrush = new TextureBrush(bitmap);
			textureBrush.Transform = GdiConverters.ConvertToMatrix(TransformMatrix);
			textureBrush.WrapMode = GdiConverters.ConvertToWrapMode(wrapMode);
			return textureBrush;
		}
		finally
		{
			// The bitmap is disposed here once the brush has been created, and also when decoding
			// or drawing throws.
			if (bitmap != null)
			{
				bitmap.Dispose();
			}
			((IDisposable)stream).Dispose();
		}
	}
}
