/*
 * Holds state for one workbook save: a reference remapper, an export state per worksheet, a
 * builder per pivot cache, an optional reader context and a unique cache folder path. The
 * constructor fills these in order, and BuildRichValuePart turns a picture link into a formula
 * cell. Dispose clears every reference field and runs the remapper's Remap before dropping it.
 */
using System;
using System.Diagnostics;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class ExportContext3 : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal WorksheetRefRemapper Remapper;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal PivotCacheBuilder[] PivotCaches;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal SheetExportState[] SheetStates;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal SheetReaderContext ReaderContext;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string CacheFolder;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal XlsSaveOptions XlsOptions;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal CustomOptions ExtraOptions;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal WorkbookEncryption Context;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal Workbook TargetWorkbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int RichValueIndex;

	/// <summary>
	/// Without a remapper, one for SaveFormat.Excel97To2003 is made; it must exist before
	/// ReaderContext is built from it. XlsOptions stays null for other option types.
	/// </summary>
	public ExportContext3(WorksheetRefRemapper remapper, Workbook workbook, SaveOptions options)
	{
		TargetWorkbook = workbook;
		if (options is XlsSaveOptions)
		{
			XlsOptions = (XlsSaveOptions)options;
		}
		if (remapper == null)
		{
			Remapper = new WorksheetRefRemapper(workbook, SaveFormat.Excel97To2003);
		}
		else
		{
			Remapper = remapper;
		}
		if (options != null)
		{
			if (!string.IsNullOrEmpty(options.CachedFileFolder))
			{
				CacheFolder = options.CachedFileFolder;
				// The folder name is non-empty here, so its last character exists. A separator is
				// added unless the name ends in a slash or backslash, then a new GUID makes the
				// path unique to this context.
				switch (CacheFolder[CacheFolder.Length - 1])
				{
				case '/':
				case '\\':
					break;
				default:
					CacheFolder += StringTable.Get(-301357307);
					break;
				}
				Guid guid = Guid.NewGuid();
				CacheFolder = CacheFolder + StringTable.Get(-301371149) + guid.ToString();
			}
			if (options.ReaderSource != null && TargetWorkbook.ExportState.IsActive())
			{
				ReaderContext = new SheetReaderContext(Remapper, options.ReaderSource);
			}
		}
		InitSheetStates();
		InitPivotCaches();
	}

	public void Dispose()
	{
		CacheFolder = null;
		PivotCaches = null;
		SheetStates = null;
		ReaderContext = null;
		XlsOptions = null;
		Context = null;
		ExtraOptions = null;
		TargetWorkbook = null;
		Remapper.Remap();
		Remapper = null;
	}

	private void InitSheetStates()
	{
		SheetStates = new SheetExportState[TargetWorkbook.Worksheets.Count];
		int index = 0;
		foreach (Worksheet worksheet in TargetWorkbook.Worksheets)
		{
			SheetStates[index++] = new SheetExportState(worksheet);
		}
	}

	/// <summary>
	/// PivotCaches stays null when there are no caches; otherwise builder i follows the
	/// collection's enumeration order.
	/// </summary>
	private void InitPivotCaches()
	{
		PivotCacheCollection pivotCaches = TargetWorkbook.Worksheets.PivotCaches;
		if (pivotCaches != null && pivotCaches.Count > 0)
		{
			PivotCaches = new PivotCacheBuilder[pivotCaches.Count];
			int index = 0;
			{
				foreach (PivotCache item in pivotCaches)
				{
					PivotCacheBuilder builder = new PivotCacheBuilder(item);
					builder.BuildLookupTable(false, null);
					PivotCaches[index++] = builder;
				}
				return;
			}
		}
	}

	internal FormulaCell BuildRichValuePart(CellRichValue value, int row, int column)
	{
		if (value == null)
		{
			return null;
		}
		// Only kind 0 values are handled, and only when SavePictureLinks is set in XlsSaveOptions
		// or the workbook kept picture links on load.
		if (value.GetKind() != 0 || ((XlsOptions == null || !XlsOptions.SavePictureLinks) && !TargetWorkbook.LoadInfo.KeepPictureLinks))
		{
			return null;
		}
		PictureRichValue picture = (PictureRichValue)value;
		string linkTarget = picture.linkTarget;
		// The link length must fit the single length byte written below.
		if (linkTarget.Length > 255)
		{
			return null;
		}
		FormulaCell cell = new FormulaCell(row, column);
		byte[] suffix = new byte[7] { 30, 1, 0, 66, 3, 255, 0 };
		// Layout: a 2-byte length excluding itself, byte 35, a 4-byte RichValueIndex + 1, byte 23,
		// a length byte, a zero byte, the ASCII link, then the fixed suffix. A 10-character link
		// gives 10 + 10 + 7 = 27 bytes, with 25 in the length field.
		byte[] data = new byte[10 + linkTarget.Length + suffix.Length];
		int position = 0;
		Array.Copy(BitConverter.GetBytes(data.Length - 2), 0, data, position, 2);
		position += 2;
		data[position++] = 35;
		Array.Copy(BitConverter.GetBytes(RichValueIndex + 1), 0, data, position, 4);
		position += 4;
		data[position++] = 23;
		data[position++] = (byte)linkTarget.Length;
		data[position++] = 0;
		// ASCII gives one byte per character, so the copied count equals linkTarget.Length.
		Array.Copy(Encoding.ASCII.GetBytes(linkTarget), 0, data, position, linkTarget.Length);
		position += linkTarget.Length;
		Array.Copy(suffix, 0, data, position, suffix.Length);
		position += suffix.Length;
		cell.Data = data;
		string formula = StringTable.Get(-301928231) + picture.linkTarget + StringTable.Get(-301146032);
		cell.SetFormula(formula);
		return cell;
	}
}
