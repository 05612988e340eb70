/*
 * Holds encoded image bytes behind a Lazy along with the image's size and horizontal and vertical
 * resolution, and draws them either onto a System.Drawing Graphics or through a DiagramRenderer
 * onto a canvas. Initialize must run before rendering since it sets the data and size. The bytes
 * are only produced when a render first reads data.Value.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;

internal partial class ScaledImage : ElementBase3
{
	float imageWidth, imageHeight;
	Lazy<byte[]> data;
	float resolutionX, resolutionY;

	protected void Initialize(Lazy<byte[]> source, SizeF size, float dpiX, float dpiY)
	{
		data = source;
		imageWidth = size.Width;
		imageHeight = size.Height;
		// Width over height, e.g. 200 by 100 gives 2; a zero height gives positive infinity
		// instead of dividing by zero.
		SetAspectRatio(imageHeight != 0 ? imageWidth / imageHeight : System.Single.PositiveInfinity);
		resolutionX = dpiX;
		resolutionY = dpiY;
	}

	protected void Initialize(Lazy<byte[]> source, ImageFormat imageFormat, SizeF size, float dpiX, float dpiY)
	{
		Initialize(source, size, dpiX, dpiY);
		format = imageFormat;
	}

	/// <summary>
	/// availableWidth is ignored; the stored size is returned as is.
	/// </summary>
	public override Tuple<float?, float?> GetDimensions(float availableWidth)
	{
		return Tuple.Create<float?, float?>(imageWidth, imageHeight);
	}

	public override void Render(DiagramRenderer renderer, Graphics graphics, float width, float height, RenderOptions2 options)
	{
		// Decodes the bytes into a new Bitmap on every call and disposes it afterwards.
		using (MemoryStream ms = new MemoryStream(data.Value))
		using (Bitmap image = new Bitmap(ms))
		{
			var rect = new RectangleF(0, 0, image.Width, image.Height);
			// The three points give the top-left, top-right and bottom-left corners, so the whole
			// bitmap is stretched to width by height.
			graphics.DrawImage(image, new []{ new PointF(0, 0), new PointF(width, 0), new PointF(0, height) }, rect, GraphicsUnit.Pixel, null);
		}
	}

	public override void Render(DiagramRenderer renderer, IGraphicsCanvas2 canvas, float width, float height, RenderOptions2 options)
	{
		// Skips drawing when the target or the stored image size is not positive.
		if (!(width > 0 && height > 0 && imageWidth > 0 && imageHeight > 0))
			return;
		ImageFormat2 imageType = default;
		if (format == null)
		{
			// With no stored format the kind is sniffed from the bytes; Jpeg2000 is sent as Jpeg,
			// and an unmatched kind leaves imageType at its default.
			switch (ImageDecoder.DetectKind(data.Value))
			{
				case ImageKind.Bmp:
					imageType = ImageFormat2.Bmp;
					break;
				case ImageKind.Emf:
					imageType = ImageFormat2.Emf;
					break;
				case ImageKind.Gif:
					imageType = ImageFormat2.Gif;
					break;
				case ImageKind.Png:
					imageType = ImageFormat2.Png;
					break;
				case ImageKind.Jpeg:
				case ImageKind.Jpeg2000:
					imageType = ImageFormat2.Jpeg;
					break;
				case ImageKind.Tiff:
					imageType = ImageFormat2.Tiff;
					break;
				case ImageKind.Wmf:
					imageType = ImageFormat2.Wmf;
					break;
			}
		}
		else
		{
			if (format.Equals(ImageFormat.Png))
				imageType = ImageFormat2.Png;
			else if (format.Equals(ImageFormat.Icon))
				imageType = ImageFormat2.Icon;
			else if (format.Equals(ImageFormat.Jpeg))
				imageType = ImageFormat2.Jpeg;
			else if (format.Equals(ImageFormat.Bmp))
				imageType = ImageFormat2.Bmp;
			else if (format.Equals(ImageFormat.Gif))
				imageType = ImageFormat2.Gif;
			else if (format.Equals(ImageFormat.Emf))
				imageType = ImageFormat2.Emf;
			else if (format.Equals(ImageFormat.Tiff))
				imageType = ImageFormat2.Tiff;
			else if (format.Equals(ImageFormat.Wmf))
				imageType = ImageFormat2.Wmf;
		}
		// Scales the canvas by resolution over 96, e.g. 192 by 192 dpi gives a factor of 2 on both
		// axes.
		if (resolutionX != 96 || resolutionY != 96)
			canvas.GetBrushState().MultiplyTransform(new Matrix(resolutionX / 96, 0, 0, resolutionY / 96, 0, 0));
		renderer.DrawImageBytes(data.Value, imageType, new RectangleF(0, 0, width, height));
	}
}
