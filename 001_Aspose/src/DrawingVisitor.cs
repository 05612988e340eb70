/*
 * Walks a drawing tree and writes each element into a form XObject resource for PDF output.
 * Drawing elements, filled shapes and paths get Append on entry and Close on leave, while the
 * other element types only get Append. For render requests, EMF and WMF images are turned into
 * drawing elements and walked again. Raster images may be downscaled to the writer's image
 * resolution before they are appended, and any other image type is left out.
 */
using System.Drawing;
using System.IO;
using Aspose.Cells.Drawing;
internal sealed class DrawingVisitor : ShapeVisitor
{
	private FormXObjectResource resource;

	private PdfOptions options;

	public DrawingVisitor(FormXObjectResource formResource, AbstractTextRenderer textRenderer, PdfOptions pdfOptions)
		: base(textRenderer)
	{
		resource = formResource;
		options = pdfOptions;
		EnableOutput(true);
	}

	public override void Visit(IDrawable2 element)
	{
		element.Accept(this);
	}

	public override void Visit(DrawingElement element)
	{
		resource.Append(element);
	}

	public override void Leave(DrawingElement element)
	{
		resource.Close(element);
	}

	public override void Visit(TextDecoration element)
	{
		resource.Append(element);
	}

	public override void Visit(FilledShape element)
	{
		resource.Append(element);
	}

	public override void Leave(FilledShape element)
	{
		resource.Close(element);
	}

	public override void Visit(ShapePath2 element)
	{
		resource.Append(element);
	}

	public override void Leave(ShapePath2 element)
	{
		resource.Close(element);
	}

	public override void Visit(BoundsGeometry element)
	{
		resource.Append(element);
	}

	public override void Visit(BezierSegment2 element)
	{
		resource.Append(element);
	}

	public override void Visit(ArcData element)
	{
		resource.Append(element);
	}

	public override void Visit(RenderRequest request)
	{
		if (request.GetLayer() != null)
		{
			// The request's layer is visited first, and a rendered EMF or WMF element is given the
			// same layer.
			Visit(request.GetLayer());
		}
		ImageType imageType = request.GetImageType();
		switch (imageType)
		{
		case ImageType.Emf:
		case ImageType.Wmf:
		{
			// The vector image is rendered into a drawing element and walked by this visitor, so
			// the request itself is never appended.
			PageRenderer2 renderer = new PageRenderer2(GetContext());
			DrawingElement element = renderer.Render(request, IsEmbedded());
			element.SetLayer(request.GetLayer());
			element.Accept(this);
			return;
		}
		case ImageType.Unknown:
		case ImageType.Jpeg:
		case ImageType.Png:
		case ImageType.Bmp:
		case ImageType.WebpStatic:
		case ImageType.WebpAnimated:
			break;
		default:
			// Any other image type returns without appending, so it does not appear in the output.
			return;
		}
		// A resolution of zero or below turns off downscaling, and the request is appended
		// unchanged.
		int num = resource.GetWriter().GetOptions().GetImageResolution();
		if (num > 0)
		{
			// If loading or resizing throws, the exception is swallowed and the request keeps its
			// original image data.
			try
			{
				using (Bitmap bitmap = new Bitmap(new MemoryStream(request.GetImageData())))
				{
					double width = UnitConverter2.PointsToInches((double)request.GetSize().Width);
					double height = UnitConverter2.PointsToInches((double)request.GetSize().Height);
					// These are pixels per inch on each axis. A 3000 px image shown 720 points (10
					// inches) wide gives 300; with a resolution of 150 it is resized to 1500 px.
					double num2 = (double)bitmap.Width / width;
					double num3 = (double)bitmap.Height / height;
					// JPEG compression is set whenever the bitmap loads, before the check on
					// whether any resize happens.
					resource.GetWriter().GetOptions().SetImageCompression(FilterParams.Jpeg);
					// The image is resized only when both axes exceed the resolution. If only one
					// axis is above it, the image is kept as it is.
					if (num2 > (double)num && num3 > (double)num)
					{
						int num4 = (int)(width * (double)num);
						int num5 = (int)(height * (double)num);
						using (Bitmap bitmap2 = new Bitmap(bitmap, num4, num5))
						{
							using (MemoryStream memoryStream = new MemoryStream())
							{
								// The resized bitmap is saved in the source bitmap's format, so
								// the new data keeps the original encoding.
								bitmap2.Save(memoryStream, bitmap.RawFormat);
								request.SetImageData(memoryStream.ToArray());
							}
						}
					}
				}
			}
			catch
			{
			}
		}
		resource.Append(request);
	}
}
