/*
 * A shape renderer that forwards each visit to its base until the marker image has been visited,
 * then ignores every later call. Each override checks the stopped flag first. The image visit sets
 * the flag only after rendering, so the marker itself is still drawn. RenderToJpeg is separate
 * from the visiting and builds a JPEG copy of an embedded image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed class SkipAfterMarkerVisitor : ShapeRenderer
{
	private EmbeddedImage marker;

	/// <summary>
	/// Once set to true it stays true for this instance, because nothing here resets it.
	/// </summary>
	private bool stopped;

	public override void Visit(ShapeElement shape)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(shape);
	}

	[ConditionalWrite(false)]
	public override void Enter(Drawing2 drawing)
	{
		if (this.stopped)
		{
			return;
		}
		base.Enter(drawing);
	}

	[ConditionalWrite(false)]
	public override void Visit(Drawing2 drawing)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(drawing);
	}

	public override void Visit(ArcShape shape)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(shape);
	}

	public override void Visit(CircleShape shape)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(shape);
	}

	public override void Visit(EllipseShape shape)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(shape);
	}

	[ConditionalWrite(false)]
	public override void Visit(TextShape shape)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(shape);
	}

	public override void Visit(ControlPoint2 point)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(point);
	}

	public override void Enter(PageSetup page)
	{
		if (this.stopped)
		{
			return;
		}
		base.Enter(page);
	}

	public override void Visit(PageSetup page)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(page);
	}

	public override void Enter(ShapeGeometry geometry)
	{
		if (this.stopped)
		{
			return;
		}
		base.Enter(geometry);
	}

	[ConditionalWrite(false)]
	public override void Enter(GeometryPath path)
	{
		if (this.stopped)
		{
			return;
		}
		base.Enter(path);
	}

	[ConditionalWrite(false)]
	public override void Visit(GeometryPath path)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(path);
	}

	[ConditionalWrite(false)]
	public override void Visit(ShapeGeometry geometry)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(geometry);
	}

	[ConditionalWrite(false)]
	public override void Visit(PointPath path)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(path);
	}

	[ConditionalWrite(false)]
	public override void Visit(BezierSegment2 segment)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(segment);
	}

	[ConditionalWrite(false)]
	public override void Visit(EmbeddedImage image)
	{
		if (this.stopped)
		{
			return;
		}
		base.Visit(image);
		// The comparison is by reference, so only this exact marker object stops the walk, not
		// another image with equal data.
		if (image == this.marker)
		{
			this.stopped = true;
		}
	}

	/// <summary>
	/// Paints the decoded image at the origin onto a bitmap of the same pixel size that was cleared
	/// to white. Transparent areas therefore come out white in the JPEG, which has no alpha
	/// channel.
	/// </summary>
	public EmbeddedImage RenderToJpeg(EmbeddedImage source)
	{
		// The source stream must stay open while the decoded image is in use, because
		// Image.FromStream keeps reading from it. That is why both using blocks cover the whole
		// method.
		using (MemoryStream memoryStream = new MemoryStream(source.GetImageData()))
		using (Image image = Image.FromStream(memoryStream))
		{
		float x = 0f;
		float y = 0f;
		float width = (float)image.Size.Width;
		Size size = image.Size;
		RectangleF rect = new RectangleF(x, y, width, (float)size.Height);
		// The image size is a whole number of pixels, so converting it to float and back to int
		// leaves it unchanged.
		Bitmap bitmap = new Bitmap((int)rect.Width, (int)rect.Height);
		try
		{
			Graphics graphics = Graphics.FromImage(bitmap);
			try
			{
				graphics.Clear(Color.White);
				graphics.DrawImage(image, PointF.Empty);
			}
			finally
			{
				if (graphics != null)
				{
					((IDisposable)graphics).Dispose();
				}
			}
			MemoryStream memoryStream2 = new MemoryStream();
			try
			{
				bitmap.Save(memoryStream2, ImageFormat.Jpeg);
				memoryStream2.Seek(0L, SeekOrigin.Begin);
				// The new image copies the source's location, size, parent and context; only the
				// bytes differ. The options are not a constructor argument, so they are copied on
				// the next line.
				EmbeddedImage defaultImage = new EmbeddedImage(source.GetLocation(), source.GetSize(), memoryStream2.ToArray(), source.GetParent(), source.GetContext());
				defaultImage.SetOptions(source.GetOptions());
				return defaultImage;
			}
			finally
			{
				if (memoryStream2 != null)
				{
					((IDisposable)memoryStream2).Dispose();
				}
			}
		}
		finally
		{
			((IDisposable)bitmap).Dispose();
		}
		}
	}
}
