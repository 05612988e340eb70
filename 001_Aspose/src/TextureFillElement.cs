/*
 * Turns a texture brush or a hatch brush into a pattern paint; the bitmap or hatch becomes a
 * drawable whose size sets the pattern's bounding box, width and height. WriteStyle writes those
 * entries, the content stream and the transform. Render draws the drawable once at the origin with
 * the filter parameters set to None, then restores the previous setting.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TextureFillElement : PatternPaintBase
{
	private readonly Drawable image;
	private readonly Matrix transform;

	internal TextureFillElement(BlockStore store, TextureBrush brush) : base(store)
	{
		image = new BitmapDrawable((Bitmap)brush.Image, store.GetKeyStore().GetImageSettings());
		transform = brush.Transform;
	}

	internal TextureFillElement(BlockStore store, HatchBrushWrapper brush) : base(store)
	{
		image = new HatchDrawable(brush);
		// Hatch patterns take the brush's scale and keep no transform, so CreateTransform returns
		// null for them.
		Scale = brush.GetScale();
		transform = null;
	}

	internal override void WriteStyle(PdfWriter2 writer)
	{
		base.WriteStyle(writer);
		writer.WriteEntry(StringTable.GetString(-301291774), 1);
		writer.WriteEntry(StringTable.GetString(-301291663), 2);
		writer.WriteEntry(StringTable.GetString(-301247765), new RectangleF(0f, 0f, (float)image.GetWidth(), (float)image.GetHeight()));
		writer.WriteEntry(StringTable.GetString(-301291673), image.GetWidth());
		writer.WriteEntry(StringTable.GetString(-301291694), image.GetHeight());
		writer.WriteEntry(StringTable.GetString(-301290885));
		writer.BeginContent();
		ContentStream.WriteTo(writer);
		writer.EndContent();
		WriteTransform(writer);
	}

	public override void Render(PdfWriter2 writer)
	{
		FilterParams previous = ApplicationInfo2.GetCurrent().GetFilterParams();
		ApplicationInfo2.GetCurrent().SetFilterParams(FilterParams.None);
		Canvas.DrawImage(image, PointF.Empty, new SizeF((float)image.GetWidth(), (float)image.GetHeight()));
		base.Render(writer);
		CanvasOutput.Flush(writer);
		ApplicationInfo2.GetCurrent().SetFilterParams(previous);
	}

	protected override int PatternKind
	{
		get { return 1; }
	}

	protected override Matrix CreateTransform
	{
		get { return transform; }
	}
}
