/*
 * Base for writers that save a Workbook as a zip package. SaveTo is the entry point: when the
 * target cannot seek and Zip64 is on, it writes into a memory stream and copies that to the target
 * at the end. If workbook.Settings.ciuv is set, ArchiveContentsBuilder produces the package and
 * PrepareSave is skipped. Otherwise PrepareSave creates SaveContext and ContentWriter, and
 * WriteParts emits the sorted relationship items, the parts copied from PartCollection, the
 * workbook part and the calc chain. Dispose, also reached through Finish, disposes SaveContext and
 * drops every reference, so SaveTo cannot run after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Aspose.Cells;

internal abstract class WorkbookWriter2 : IStreamFinalizer, IDisposable, ICountable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal Workbook workbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal Stream outputStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArchiveEntryStream ContentWriter;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ExportContext7 SaveContext;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool saveFlag;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal ZipArchive PartCollection;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal SaveOptions Options;

	[BoolFlag(true)]
	public abstract void Close(Stream stream);

	public abstract int Count { get; }

	/// <summary>
	/// Defaults to Xlsx and is passed to ExportContext7 and to auxq in PrepareSave.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal FileFormatType Format = FileFormatType.Xlsx;

	internal WorkbookWriter2(Workbook workbook, SaveOptions options)
	{
		this.workbook = workbook;
	}

	/// <summary>
	/// Each entry is stamped with the current local time and flushed straight after its bytes are
	/// written.
	/// </summary>
	internal static void WriteEntry(ArchiveEntryStream writer, string name, byte[] buffer, int offset, int count)
	{
		writer.CreateEntry(name).vqt(DateTime.Now);
		writer.Write(buffer, offset, count);
		writer.Flush();
	}

	public void Finish()
	{
		Dispose();
	}

	/// <summary>
	/// The output stream is dropped, not closed, so it stays with the caller.
	/// </summary>
	public void Dispose()
	{
		if (SaveContext != null)
		{
			SaveContext.Dispose();
		}
		SaveContext = null;
		ContentWriter = null;
		Options = null;
		outputStream = null;
		workbook = null;
		PartCollection = null;
		GC.SuppressFinalize(this);
	}

	internal void OnSaving()
	{
	}

	internal void SaveTo(Stream stream)
	{
		Stream target = stream;
		// A seekable stream, or one without Zip64 enabled, is written directly; only a swapped-in
		// memory stream is later rewound, copied to the target and closed.
		if (!stream.CanSeek)
		{
			OoxmlSaveOptions ooxmlOptions = Options as OoxmlSaveOptions;
			if (ooxmlOptions != null && ooxmlOptions.EnableZip64)
			{
				stream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream();
			}
		}
		outputStream = stream;
		if (workbook.Settings.ciuv)
		{
			ArchiveContentsBuilder builder = new ArchiveContentsBuilder(this);
			builder.Build();
			if (stream != target)
			{
				stream.Seek(0L, SeekOrigin.Begin);
				StreamUtilities.CopyStream(stream, target);
				stream.Close();
			}
			return;
		}
		PrepareSave();
		try
		{
			// The finally block below calls auxq again with true on every exit path, including
			// when writing throws.
			workbook.cirv.auxq(AccessCacheOptions.All, CellFlags2.Saving);
			WriteParts();
			// bcjn is released when bgka returns false.
			if (workbook.ciru != null && workbook.ciru.bcjn != null && !workbook.ciru.bcjn.bgka((Hashtable)null))
			{
				workbook.ciru.bcjn = null;
			}
			if (stream != target)
			{
				stream.Seek(0L, SeekOrigin.Begin);
				StreamUtilities.CopyStream(stream, target);
				stream.Close();
			}
		}
		finally
		{
			workbook.cirv.auxq(AccessCacheOptions.All, true);
			if (SaveContext.caoc != null)
			{
				SaveContext.camy.bcec();
			}
			workbook.Worksheets.cjeh().bxzn();
		}
	}

	internal void WriteCalcChain(Stream stream)
	{
		// Skipped when there is no calc chain or cdgf reports no entries; otherwise the stream is
		// rewound to its start before the writer receives it.
		if (workbook.cism != null && workbook.cism.cdgf() > 0)
		{
			stream.Position = 0L;
			CalcChainWriter writer = new CalcChainWriter(workbook.cism, workbook.Settings.ciuy && workbook.cisn);
			writer.qjw(stream);
		}
	}

	private void WriteParts()
	{
		// All entries are added before ContentWriter.Finish, and the calc chain is written to
		// outputStream only after that.
		WriteItems(ContentWriter, SaveContext.cang);
		WriteDocumentSignature();
		WriteWorkbookPart();
		ContentWriter.Finish();
		WriteCalcChain(outputStream);
	}

	private void WriteWorkbookPart()
	{
		WorkbookPartWriter partWriter = new WorkbookPartWriter(SaveContext, ContentWriter);
		partWriter.bwkz();
	}

	internal static void WriteItems(ArchiveEntryStream writer, List<RelationshipItem> items)
	{
		// Sorts the caller's list in place by RelationshipItem's default ordering, so output order
		// does not depend on insertion order.
		items.Sort();
		for (int i = 0; i < items.Count; i++)
		{
			items[i].lwx(writer);
		}
	}

	/// <summary>
	/// bxzm runs on the worksheets first, and SaveContext is built from PartCollection as it stands
	/// before the ciru.bcjn lookup below replaces it.
	/// </summary>
	internal virtual void PrepareSave()
	{
		WorksheetCollection worksheets = workbook.Worksheets;
		int sheetCount = worksheets.Count;
		worksheets.cjeh().bxzm();
		SaveContext = new ExportContext7(workbook, PartCollection, saveFlag, Format, Options, sheetCount);
		workbook.cirv.auxq(4, Format, (ICountable)this);
		if (!workbook.Settings.ciuv)
		{
			SaveContext.caps();
		}
		if (workbook.ciru != null && workbook.ciru.bcjn != null)
		{
			PartCollection = workbook.ciru.bcjn.bgjz;
		}
		if (SaveContext.caoc != null)
		{
			worksheets.cjef((StyleTable)new CommentsDrawing(SaveContext.caoc));
			worksheets.cjef((IItemCollection)new SheetNameRegistry(SaveContext.caoc));
		}
		// Throws InvalidData when camz is empty, before ContentWriter is created.
		if (!workbook.Settings.ciuv && SaveContext.camz.Count == 0)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301101664));
		}
		ContentWriter = new ArchiveEntryStream(outputStream);
	}

	internal virtual void WriteDocumentSignature()
	{
		// Nothing is copied when there is no source PartCollection.
		if (PartCollection == null)
		{
			return;
		}
		// Each call copies every source entry whose name starts with the given prefix, under its
		// own name; the third prefix is used only for digitally signed workbooks.
		HasPart(StringTable.xjd(-301101611));
		HasPart(StringTable.xjd(-301089385));
		if (workbook.IsDigitallySigned)
		{
			HasPart(StringTable.xjd(-301383602));
		}
		HasPart(StringTable.xjd(-301101764));
		CopyRelatedParts();
	}

	private void CopyRelatedParts()
	{
		if (workbook.ciru == null || PartCollection == null || workbook.ciru.bcju.Count == 0)
		{
			return;
		}
		ArrayList entries = workbook.ciru.bcju;
		// With caon set, only the first entry matching the second prefix is skipped; later matches
		// are copied.
		bool skipNext = SaveContext.caon;
		for (int i = 0; i < entries.Count; i++)
		{
			DefinedNameEntry2 entry = (DefinedNameEntry2)entries[i];
			// Entries whose target name starts with this prefix are never copied.
			if (!entry.bkaq.StartsWith(StringTable.xjd(-301101785)))
			{
				if (skipNext && entry.bkaq.StartsWith(StringTable.xjd(-301089521)))
				{
					skipNext = false;
				}
				else
				{
					// The part is copied under its new name, and the adbb-converted names are then
					// passed to CopyCustomPart.
					CopyPart(entry.bkap, entry.bkaq);
					string sourceName = EnumStringConverter.adbb(entry.bkap);
					string targetName = EnumStringConverter.adbb(entry.bkaq);
					CopyCustomPart(sourceName, targetName);
				}
			}
		}
	}

	internal bool HasPart(string prefix)
	{
		return TryCopyParts(PartCollection, ContentWriter, prefix, prefix, true);
	}

	internal bool CopyPart(string sourceName, string targetName)
	{
		return TryCopyParts(PartCollection, ContentWriter, sourceName, targetName, false);
	}

	internal static bool TryCopyParts(ZipArchive archive, ArchiveEntryStream writer, string name, string targetName, bool matchPrefix)
	{
		IEnumerator enumerator = archive.GetEnumerator();
		while (enumerator.MoveNext())
		{
			ArchiveEntry entry = (ArchiveEntry)enumerator.Current;
			// In prefix mode every matching entry is copied under its own name and the scan
			// continues. In exact mode the first match is written under targetName and ends the
			// scan with true.
			if (matchPrefix)
			{
				if (!entry.vqz().StartsWith(name))
				{
					continue;
				}
				targetName = entry.vqz();
			}
			else if (entry.vqz() != name)
			{
				continue;
			}
			writer.CreateEntry(targetName).vqt(DateTime.Now);
			// When vrh reports true, the entry is created with no content.
			if (!entry.vrh())
			{
				PackageEntryHelper.CopyEntryToStream(archive, entry, writer);
			}
			writer.Flush();
			if (!matchPrefix)
			{
				return true;
			}
		}
		return false;
	}

	internal void CopyCustomPart(string sourceName, string targetName)
	{
		// Runs only if the source entry exists. The reader is closed even when bajv throws, and
		// the parsed items are registered with ciru before being written to targetName.
		if (PartCollection.EntryExists(sourceName, true) != -1)
		{
			XmlTokenReader reader = StreamHelper.OpenEntry(PartCollection, sourceName, true);
			ArrayList items;
			try
			{
				items = ChartBindingResolver.bajv(reader, (WorkbookLoadContext)null, sourceName);
			}
			finally
			{
				reader.Close();
			}
			workbook.ciru.bcjy((ICollection)items);
			XmlStreamWriter writer = StreamHelper.CreateEntryWriter(targetName, ContentWriter, true);
			ContentTypeWriter.buwz(writer, items);
			writer.Flush();
		}
	}
}
