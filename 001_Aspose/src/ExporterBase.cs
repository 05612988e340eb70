/*
 * Collects labelled entries and property lists for a zip-based package, then writes them through
 * one ArchiveEntryStream when Close is called. Close wraps the caller's stream, and WriteAllParts
 * emits parts in a fixed order: default entries, a subclass hook, app info, document info, and
 * finally the accumulated entry list. Entries can be added at any point before that final step,
 * with optional de-duplication by tooltip. ComputePageSize separately converts a rendered sheet
 * page's inch size into pixel dimensions for the chosen image type.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

internal class ExporterBase : IStreamFinalizer, IDisposable, ICountable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ZipArchive archive;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArchiveEntryStream outputWriter;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal Aspose.Cells.Workbook workbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal EntryCollection5 properties;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal List<LabelData> entries;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double pageWidthInch;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal double pageHeightInch;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string documentTitle;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string applicationName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int nextObjectId;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int nextRelId;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int nextPartId;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ExportContext7 styleContext;

	/// <summary>
	/// Counters start at 1 so the first ids handed out are 1, not 0.
	/// </summary>
	public ExporterBase(Aspose.Cells.Workbook workbook)
	{
		properties = new EntryCollection5();
		entries = new List<LabelData>();
		this.workbook = workbook;
		nextObjectId = 1;
		nextRelId = 1;
		nextPartId = 1;
	}

	private bool HasTooltip(string tooltip)
	{
		// Linear scan, so cost grows with the number of entries; an exact string match counts as a
		// duplicate.
		for (int i = 0; i < entries.Count; i++)
		{
			if (entries[i].Tooltip == tooltip)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only enabled entries are de-duplicated, and the first label stored for a tooltip wins.
	/// </summary>
	internal void AddUniqueEntry(string tooltip, string label)
	{
		if (!HasTooltip(tooltip))
		{
			LabelData item = new LabelData
			{
				IsEnabled = true,
				Tooltip = tooltip,
				Label = label
			};
			entries.Add(item);
		}
	}

	/// <summary>
	/// Adds without any duplicate check, so repeated calls store repeated entries.
	/// </summary>
	internal void AddEntry(string category, string label)
	{
		LabelData item = new LabelData
		{
			IsEnabled = false,
			Category = category,
			Label = label
		};
		entries.Add(item);
	}

	public void Finish()
	{
		Dispose();
	}

	/// <summary>
	/// Only drops references; the caller's stream is not closed here.
	/// </summary>
	public void Dispose()
	{
		outputWriter = null;
		archive = null;
	}

	public virtual void Close(Stream stream)
	{
		// Every part below writes through this writer, so it must be set before WriteAllParts
		// runs.
		outputWriter = new ArchiveEntryStream(stream);
		WriteAllParts();
	}

	/// <summary>
	/// Returns a fixed constant regardless of what has been added.
	/// </summary>
	public int Count()
	{
		return 16777232;
	}

	internal void WriteAllParts()
	{
		// Defaults are appended on each call, so writing twice would list them twice; the hook
		// runs afterwards so overrides can add more entries.
		AddDefaultContentTypes();
		OnBeforeWrite();
		WriteAppInfo();
		WriteDocumentInfo();
		// Written last so it includes every entry added by the earlier steps.
		WriteEntryList();
		outputWriter.Flush();
		outputWriter.Finish();
		archive.Close();
	}

	[BoolFlag(true)]
	internal void WriteDocumentInfo()
	{
		new EntryListWriter(properties)
		{
			Title = documentTitle
		}.ExportMode(outputWriter);
	}

	internal void WriteAppInfo()
	{
		EntryCollection5 appProperties = new EntryCollection5();
		appProperties.AddNew(StringTable.Get(-301380632), StringTable.Get(-301380635), applicationName, null);
		new EntryListWriter(appProperties)
		{
			Title = StringTable.Get(-301380852)
		}.ExportMode(outputWriter);
	}

	internal void WriteCustomPart(string entryName, string path, string contentType, string target)
	{
		// Each call creates a new archive entry holding a single-item content list.
		XmlStreamWriter writer = StreamHelper.CreateEntryWriter(entryName, outputWriter, true);
		ArrayList arrayList = new ArrayList();
		FilePathInfo value = new FilePathInfo(path, contentType, target, null);
		arrayList.Add(value);
		ContentTypeWriter.WriteList(writer, arrayList);
		writer.Flush();
	}

	[BoolFlag(true)]
	internal virtual void OnBeforeWrite()
	{
	}

	internal float[] ComputePageSize(SheetRender render, ImageOrPrintOptions options, int pageIndex)
	{
		float[] pageSizeInch = render.GetPageSizeInch(pageIndex);
		float widthInch = pageSizeInch[0];
		float heightInch = pageSizeInch[1];
		int horizontalResolution = options.HorizontalResolution;
		int verticalResolution = options.VerticalResolution;
		// Tiff gets a 2-pixel margin; other types get 1.
		if (options.ImageType == ImageType.Tiff)
		{
			return new float[2]
			{
				(float)Math.Ceiling((double)(widthInch * (float)horizontalResolution)) + 2f,
				(float)Math.Ceiling((double)(heightInch * (float)verticalResolution)) + 2f
			};
		}
		// EMF sizes ignore the options' resolution and use a fixed 96 per inch, e.g. 8.5 by 11
		// inches gives 817 by 1057.
		if (options.ImageType == ImageType.Emf || options.ImageType == ImageType.OfficeCompatibleEmf)
		{
			return new float[2]
			{
				(float)Math.Ceiling((double)(widthInch * 96f)) + 1f,
				(float)Math.Ceiling((double)(heightInch * 96f)) + 1f
			};
		}
		// E.g. 8.5 inches at 200 dpi gives ceil(1700)+1 = 1701; the height is cast through int
		// after Ceiling, which keeps the same whole number.
		return new float[2]
		{
			(float)Math.Ceiling((double)(widthInch * (float)horizontalResolution)) + 1f,
			(float)(int)Math.Ceiling((double)(heightInch * (float)verticalResolution)) + 1f
		};
	}

	[BoolFlag(true)]
	internal virtual void ProcessImageData(MemoryStream stream, int width, int height)
	{
	}

	[BoolFlag(true)]
	internal virtual void AddDefaultContentTypes()
	{
		LabelData item = new LabelData(true, null, StringTable.Get(-301380750), StringTable.Get(-301380767));
		entries.Add(item);
		item = new LabelData(true, null, StringTable.Get(-301380770), StringTable.Get(-301380786));
		entries.Add(item);
		item = new LabelData(true, null, StringTable.Get(-301380796), StringTable.Get(-301381499));
		entries.Add(item);
		item = new LabelData(true, null, StringTable.Get(-301381390), StringTable.Get(-301381404));
		entries.Add(item);
	}

	private void WriteEntryList()
	{
		XmlStreamWriter writer = StreamHelper.CreateEntryWriter(StringTable.Get(-301381422), outputWriter, true);
		XmlTreeExporter.WriteNodes(writer, entries);
		writer.Flush();
	}
}
