/*
 * Writes a fill description for a GDI+ brush through a ContentWriter, choosing the form by the
 * brush's runtime type. Solid brushes become a fill color and two-point gradients become a
 * gradient element with two stops. Texture and hatch brushes are turned into image bytes for
 * PaintImage, which registers the image in the ResourceTable and writes a pattern element that
 * refers to it. A null brush or any other brush type writes nothing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class BrushRenderer
{
	internal BrushRenderer(ColorNameResolver resolver)
	{
		this.resolver = resolver;
	}

	internal void Paint(ContentWriter writer, ResourceTable resources, Brush brush_0)
	{
		if (brush_0 == null)
		{
			return;
		}
		if (brush_0 is SolidBrush)
		{
			this.Paint(writer, (SolidBrush)brush_0);
			return;
		}
		if (brush_0 is TextureBrush)
		{
			TextureBrush textureBrush = brush_0 as TextureBrush;
			this.Paint(writer, resources, textureBrush);
			return;
		}
		if ((object)brush_0 is HatchBrushWrapper)
		{
			this.Paint(writer, resources, (HatchBrushWrapper)(object)brush_0);
			return;
		}
		if ((object)brush_0 is TwoPointGradientBrush)
		{
			this.Paint(writer, (TwoPointGradientBrush)(object)brush_0);
		}
	}

	internal void PaintImage(ContentWriter writer, ResourceTable resources, byte[] imageData, WrapMode wrapMode, Matrix matrix)
	{
		// This element and the three opened below are closed by the four WriteEndTag calls at the
		// end, so any added element must keep starts and ends balanced.
		writer.WriteStartTag(StringTable.Get(-301250164));
		// The image is registered before anything else so that its object number is known when the
		// innermost element refers to it.
		int objectId = resources.AddImage(imageData).GetObjectNumber();
		writer.WriteStartTag(StringTable.Get(-301250064));
		ImageMetrics metrics = ImageLoader.LoadImageInfo(imageData);
		writer.WriteTagValue(StringTable.Get(-301263493), this.resolver.FormatUnit(metrics.GetWidth()));
		writer.WriteTagValue(StringTable.Get(-301263608), this.resolver.FormatUnit(metrics.GetHeight()));
		// An absent or identity matrix writes no transform value; otherwise a clone is formatted
		// and disposed right after.
		if (matrix != null && !matrix.IsIdentity)
		{
			using (Matrix clone = matrix.Clone())
			{
				writer.WriteTagValue(StringTable.Get(-301250074), this.resolver.FormatMatrix(clone));
			}
		}
		writer.WriteTagValue(StringTable.Get(-301250084), this.resolver.FormatWrapMode(wrapMode));
		writer.WriteStartTag(StringTable.Get(-301250112));
		writer.WriteStartTag(StringTable.Get(-301250262));
		writer.WriteTagValue(StringTable.Get(-301405704), NumberFormatter.FormatInt(resources.GetId()));
		writer.WriteTagValue(StringTable.Get(-301250276), this.resolver.FormatRectangle(new RectangleF(0f, 0f, resources.GetWidth(), resources.GetHeight())));
		// Scales the unit square to the image size. An image reported as 100 by 50 units gives a
		// matrix with the millimeter conversions of 100 and 50 on its diagonal and no offset.
		Matrix matrix2 = new Matrix((float)this.resolver.ToMillimeters(metrics.GetWidth()), 0f, 0f, (float)this.resolver.ToMillimeters(metrics.GetHeight()), 0f, 0f);
		writer.WriteTagValue(StringTable.Get(-301250074), this.resolver.FormatMatrix(matrix2));
		writer.WriteTagValue(StringTable.Get(-301250291), NumberFormatter.FormatInt(objectId));
		writer.WriteEndTag();
		writer.WriteEndTag();
		writer.WriteEndTag();
		writer.WriteEndTag();
	}

	private void Paint(ContentWriter writer, SolidBrush solidBrush)
	{
		XmlStyleWriter.WriteFillColor(writer, solidBrush.Color, this.resolver);
	}

	private void Paint(ContentWriter writer, TwoPointGradientBrush gradientBrush)
	{
		writer.WriteStartTag(StringTable.Get(-301250164));
		writer.WriteStartTag(StringTable.Get(-301250180));
		writer.WriteTagValue(StringTable.Get(-301250207), this.resolver.FormatPoint(gradientBrush.GetStartPoint()));
		writer.WriteTagValue(StringTable.Get(-301250224), this.resolver.FormatPoint(gradientBrush.GetEndPoint()));
		writer.WriteStartTag(StringTable.Get(-301250239));
		writer.WriteTagValue(StringTable.Get(-301428954), StringTable.Get(-301355666));
		writer.WriteStartTag(StringTable.Get(-301248841));
		XmlStyleWriter.WriteColorAttributes(writer, gradientBrush.GetStartColor(), this.resolver);
		writer.WriteEndTag();
		writer.WriteEndTag();
		writer.WriteStartTag(StringTable.Get(-301250239));
		writer.WriteTagValue(StringTable.Get(-301428954), StringTable.Get(-301362082));
		writer.WriteStartTag(StringTable.Get(-301248841));
		XmlStyleWriter.WriteColorAttributes(writer, gradientBrush.GetEndColor(), this.resolver);
		writer.WriteEndTag();
		writer.WriteEndTag();
		writer.WriteEndTag();
		writer.WriteEndTag();
	}

	private void Paint(ContentWriter writer, ResourceTable resources, HatchBrushWrapper hatchBrush)
	{
		// Hatch patterns come from PatternCache as image bytes and are always tiled, scaled
		// uniformly on both axes by the brush's scale.
		byte[] imageData = PatternCache.GetCachedImage(hatchBrush);
		using (Matrix matrix = new Matrix(hatchBrush.GetScale(), 0f, 0f, hatchBrush.GetScale(), 0f, 0f))
		{
			this.PaintImage(writer, resources, imageData, WrapMode.Tile, matrix);
		}
	}

	private void Paint(ContentWriter writer, ResourceTable resources, TextureBrush textureBrush)
	{
		using (BrushImageSource source = new BrushImageSource(textureBrush))
		{
			byte[] array = ImageHelper.ConvertStream(source);
			try
			{
				// Reads the image info before any tag is written, so unreadable image bytes throw
				// here and the empty catch leaves this brush with no output.
				ImageLoader.LoadImageInfo(array);
				// In GDI+ the Transform property returns a new Matrix, so it is disposed together
				// with the clone that is passed on.
				using (Matrix transform = textureBrush.Transform)
				using (Matrix matrix = transform.Clone())
				{
					this.PaintImage(writer, resources, array, textureBrush.WrapMode, matrix);
				}
			}
			catch
			{
			}
		}
	}

	private readonly ColorNameResolver resolver;
}
