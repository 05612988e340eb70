/*
 * Lists a worksheet's OLE objects as attachments that can be removed, or added only as links. The
 * constructor wraps each existing object together with its position. Removal deletes the matching
 * object from the underlying collection. AddLink creates a new object and then positions it
 * through the attachment's own setters.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Spreadsheet;

public class SpreadsheetAttachmentCollection : RemoveOnlyListBase<SpreadsheetAttachment>
{
	private readonly OleObjectCollection oleObjects;

	internal SpreadsheetAttachmentCollection(OleObjectCollection oleObjects)
	{
		this.oleObjects = oleObjects;
		for (int i = 0; i < oleObjects.Count; i++)
		{
			OleObject oleObject = oleObjects[i];
			GetItems().Add(new SpreadsheetAttachment(oleObject, i));
		}
	}

	public void AddLink(string sourceFullName, byte[] previewImageContent, double x, double y, double width, double height)
	{
		ContentWatermarkRegistry.CheckState();
		ArgumentChecker.CheckNotNull(StringLookup.Get(1145196996), sourceFullName);
		ValidateDimensions(x, y, width, height);
		// HandleCellsException never returns, so num is only used after a successful Add.
		int num = 0;
		try
		{
			// The object is created with zero position and size. AddAttachment then sets the real
			// values, converting points to pixels for X and Y.
			num = oleObjects.Add(0, 0, 0, 0, previewImageContent, sourceFullName);
		}
		catch (CellsException exception)
		{
			SpreadsheetAttachment.HandleCellsException(exception);
		}
		this.AddAttachment(num, sourceFullName, x, y, width, height);
	}

	internal override void OnItemRemoving(SpreadsheetAttachment item)
	{
		for (int i = 0; i < oleObjects.Count; i++)
		{
			// Matching is by reference rather than by the stored index. When no object matches,
			// the workbook is left unchanged.
			if (ReferenceEquals(oleObjects[i], item.GetOleObject()))
			{
				oleObjects.RemoveAt(i);
				return;
			}
		}
	}

	private static void ValidateDimensions(double x, double y, double width, double height)
	{
		ArgumentChecker.CheckNotLessThan(StringLookup.Get(1145196603), x, 0.0);
		ArgumentChecker.CheckNotLessThan(StringLookup.Get(1145196579), y, 0.0);
		ArgumentChecker.CheckNotLessThan(StringLookup.Get(1145196587), width, 0.0);
		ArgumentChecker.CheckNotLessThan(StringLookup.Get(1145196567), height, 0.0);
	}

	private SpreadsheetAttachment AddAttachment(int index, string sourceFullName, double x, double y, double width, double height)
	{
		SpreadsheetAttachment spreadsheetAttachment = new SpreadsheetAttachment(oleObjects[index], index);
		spreadsheetAttachment.GetOleObject().SetNativeSourceFullName(sourceFullName);
		spreadsheetAttachment.X = x;
		spreadsheetAttachment.Y = y;
		spreadsheetAttachment.Width = width;
		spreadsheetAttachment.Height = height;
		GetItems().Add(spreadsheetAttachment);
		return spreadsheetAttachment;
	}
}
