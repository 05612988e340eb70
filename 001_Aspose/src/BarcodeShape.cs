/*
 * Emits a file-attachment annotation node. WriteBody writes the Name, an Icon reference to a
 * PdfElementWriter built in the constructor, and, if a hyperlink writer is set, a SoundFile
 * dictionary whose Data points to it. WriteExtras writes the referenced objects themselves.
 */
using System.Drawing;

internal sealed class BarcodeShape : DrawableNode
{
	private string name;

	private PdfElementWriter icon;

	private ShapeBoundsWriter hyperlink;

	internal BarcodeShape(BlockStore store, RectangleF bounds, string name, byte[] data, string description)
		: base(store, bounds)
	{
		this.name = name;
		icon = new PdfElementWriter(store, name, data, description);
	}

	internal ShapeBoundsWriter GetHyperlink()
	{
		return hyperlink;
	}

	internal void SetHyperlink(ShapeBoundsWriter value)
	{
		hyperlink = value;
	}

	internal override ShapeKind5 GetKind()
	{
		return ShapeKind5.FileAttachment;
	}

	internal override void WriteBody(PdfWriter2 writer)
	{
		writer.WriteNameEntry("Name", name);
		writer.WriteReferenceEntry("Icon", icon.GetReference());
		// The hyperlink has to be set before both write calls for the entry and its object to
		// match. A null hyperlink leaves both out.
		if (hyperlink != null)
		{
			writer.WriteKey("SoundFile");
			writer.BeginDictionary();
			writer.WriteReferenceEntry("Data", hyperlink.GetReference());
			writer.EndDictionary();
		}
	}

	internal override void WriteExtras(PdfWriter2 writer)
	{
		icon.WriteTo(writer);
		if (hyperlink != null)
		{
			hyperlink.WriteTo(writer);
		}
	}
}
