/*
 * Writes one worksheet as a sequence of records into an archive entry named EntryName. The records
 * go out in a fixed order between a record built with 129 and one built with 130. The order is:
 * sheet name, the sheet-view block, protection when present, page settings and print scaling, then
 * each optional record whose source on the SheetSaveWriter is set.
 */
using System.Diagnostics;
using System.IO;
using Aspose.Cells;

internal sealed class WorksheetWriter2 : RecordWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Workbook workbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private SheetSaveWriter sheetWriter;

	internal WorksheetWriter2(ExportContext7 context, SheetSaveWriter sheetWriter)
	{
		this.context = context;
		workbook = context.Workbook;
		this.sheetWriter = sheetWriter;
	}

	internal override void WriteWorksheet(ArchiveEntryStream stream)
	{
		// The entry is created before anything is written to stream.
		StreamHelper.CreateEntry(EntryName, stream);
		Worksheet sheet = sheetWriter.Sheet;
		RecordBase beginRecord = new RecordBase(129);
		beginRecord.WriteTo((Stream)stream);
		SheetNameRecord nameRecord = new SheetNameRecord();
		nameRecord.WriteSheetName(sheet);
		nameRecord.WriteTo((Stream)stream);
		WriteSheetView((Stream)stream);
		// The password record needs both ProtectionData and PasswordData, while the flags record
		// needs only ProtectionData.
		if (sheetWriter.Sheet.ProtectionData != null)
		{
			Protection protection = sheet.ProtectionData;
			if (protection.PasswordData != null)
			{
				ProtectionRecord protectionRecord = new ProtectionRecord(protection);
				protectionRecord.WriteTo((Stream)stream);
			}
			ProtectionFlagsRecord flagsRecord = new ProtectionFlagsRecord(protection);
			flagsRecord.WriteTo((Stream)stream);
		}
		WritePageSettings(sheet, (Stream)stream);
		// Each of the four trailing records is skipped when its source is null.
		if (sheetWriter.FormControls.Items != null)
		{
			ValidationListRecord validationRecord = new ValidationListRecord(sheetWriter.FormControls.Items);
			validationRecord.WriteTo((Stream)stream);
		}
		if (sheetWriter.ActiveXRef != null)
		{
			StringRecord6 activeXRecord = new StringRecord6(sheetWriter.ActiveXRef);
			activeXRecord.WriteTo((Stream)stream);
		}
		if (sheetWriter.PictureMapRef != null)
		{
			ScenarioRecord2 pictureMapRecord = new ScenarioRecord2(sheetWriter.PictureMapRef);
			pictureMapRecord.WriteTo((Stream)stream);
		}
		if (sheetWriter.BackgroundImageRef != null)
		{
			ChartRecord backgroundRecord = new ChartRecord(sheetWriter.BackgroundImageRef);
			backgroundRecord.WriteTo((Stream)stream);
		}
		RecordBase endRecord = new RecordBase(130);
		endRecord.WriteTo((Stream)stream);
	}

	/// <summary>
	/// Writes records 139, the sheet's view record, 142 and 140, in that order.
	/// </summary>
	private void WriteSheetView(Stream stream)
	{
		RecordBase beginViews = new RecordBase(139);
		beginViews.WriteTo(stream);
		SheetViewRecord3 viewRecord = new SheetViewRecord3();
		viewRecord.SetSheet(sheetWriter.Sheet);
		viewRecord.WriteTo(stream);
		RecordBase endView = new RecordBase(142);
		endView.WriteTo(stream);
		RecordBase endViews = new RecordBase(140);
		endViews.WriteTo(stream);
	}

	private void WritePageSettings(Worksheet sheet, Stream stream)
	{
		PageSetup pageSetup = sheet.GetPageSetup();
		PrintOptionsRecord printOptions = new PrintOptionsRecord(sheet.GetPageSetup());
		printOptions.WriteTo(stream);
		PageLayoutRecord pageLayout = new PageLayoutRecord(sheet.GetPageSetup());
		pageLayout.WriteTo(stream);
		WritePrintScaling(pageSetup, stream);
	}

	/// <summary>
	/// WriteHeaderFooter fills the scaling record from the page setup, and a record built with 480
	/// follows it.
	/// </summary>
	private void WritePrintScaling(PageSetup pageSetup, Stream stream)
	{
		PrintScalingRecord scalingRecord = new PrintScalingRecord();
		scalingRecord.WriteHeaderFooter(pageSetup);
		scalingRecord.WriteTo(stream);
		RecordBase endRecord = new RecordBase(480);
		endRecord.WriteTo(stream);
	}
}
