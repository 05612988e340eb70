/*
 * A form object that writes image bytes as its content. Its dictionary gets subtype Form, form
 * type 1, the bounds as BBox (empty by default), a Group entry only when a resource is set, and an
 * /A entry through the footer part.
 */
using System.Drawing;
using System.IO;

internal sealed class EmbeddedImage2 : ElementBase7
{
	private MemoryStream imageData;

	private IMatrix resource;

	private RectangleF bounds = RectangleF.Empty;

	public EmbeddedImage2(DocumentContext5 context)
		: base(context)
	{
	}

	internal override void WriteDictionary(AttributeWriter writer)
	{
		base.WriteDictionary(writer);
		writer.Write(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845087283));
		writer.Write("/Subtype", "/Form");
		writer.Write("/FormType", 1);
		writer.Write("/BBox", bounds);
		if (resource != null)
		{
			writer.Write("/Group", resource);
		}
		Registry3.GetFooterPart().WriteEntry(writer, "/A");
	}

	public override void WriteContent(AttributeWriter writer)
	{
		// GetBuffer can return spare capacity past the data, so only Length bytes are passed.
		// imageData has to be set before this runs.
		SetContent(imageData.GetBuffer(), 0, (int)imageData.Length);
		base.WriteContent(writer);
	}

	internal RectangleF GetBounds()
	{
		return bounds;
	}

	internal void SetBounds(RectangleF value)
	{
		bounds = value;
	}

	internal IMatrix GetResource()
	{
		return resource;
	}

	internal void SetResource(IMatrix value)
	{
		resource = value;
	}

	internal MemoryStream GetImageData()
	{
		return imageData;
	}

	internal void SetImageData(MemoryStream value)
	{
		imageData = value;
	}
}
