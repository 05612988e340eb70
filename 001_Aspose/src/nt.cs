/// <summary>
/// Saves a workbook's sheets, records and attached parts into a compound storage of named streams
/// and child storages, then undoes the changes it made to the in-memory model for that save. The
/// constructor builds an export context and a per-sheet index source, and gives the first
/// unnumbered pivot cache an id. Close calls SaveToStream, which uses WriteWorkbookStream to write
/// workbook and sheet records, XML maps, pivot caches, revisions, OLE storages and properties, and
/// may encrypt them. The storage is then serialized, and RestoreState reverses what was added.
/// PrepareDropDowns saves the block-index and drawing state that RestoreState later puts back.
/// CipherThree is a separate 20-byte block hash built on the SHA-1 compression structure, with
/// state snapshot and restore.
/// </summary>
internal sealed class WorksheetSaver : IStreamFinalizer, System.IDisposable, ICountable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Aspose.Cells.Workbook workbook;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Aspose.Cells.WorksheetCollection worksheets;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private ExportContext3 context;

	/// <summary>
	/// One slot per sheet as counted at construction; chart sheets keep null, and WriteSheets
	/// clears each slot once its sheet has been written.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private SheetIndexSource[] sheetSources;

	/// <summary>
	/// Read after the constructor has added its parts, and used as the length of every per-sheet
	/// array and loop in the save.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly int sheetCount;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Aspose.Cells.SaveOptions saveOptions;

	/// <summary>
	/// Replaced on each WriteWorkbookStream call with a writer over the workbook stream, using a
	/// block size of 8224.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal BinaryRecordWriter recordWriter;

	/// <summary>
	/// Set in WriteWorkbookStream to null or to a fresh memory stream; sheet and chart writers
	/// receive it, and it is stored only when it ends up non-empty.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private System.IO.Stream extraStream;

	/// <summary>
	/// Sheet count before the constructor touches the collection; it is passed to each
	/// SheetWriter2.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int originalSheetCount;

	/// <summary>
	/// Block index copied by PrepareDropDowns before combo boxes shift it; RestoreState copies it
	/// back, or clears the collection's CellWriter when it is null.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private RecordList savedRecords;

	/// <summary>
	/// Per-sheet record of how many combo-box ids were added and the drawing pointer state before
	/// that; RestoreState uses it to roll both back.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private RecordHolder[] drawingStates;

	public WorksheetSaver(Aspose.Cells.Workbook workbook, Aspose.Cells.SaveOptions options)
	{
		this.workbook = workbook;
		worksheets = workbook.Worksheets;
		originalSheetCount = worksheets.Count;
		saveOptions = options;
		// Hands this saver to workbook.cirv.auxq with the value 4 and a flag that
		// FileFormatUtil.cfcl derives from the save format and Excel97To2003.
		workbook.cirv.auxq(4, Aspose.Cells.FileFormatUtil.cfcl(options.SaveFormat, Aspose.Cells.FileFormatType.Excel97To2003), this);

		// Each sheet's cizu runs before the remapper and export context are built from the
		// collection.
		foreach (Aspose.Cells.Worksheet sheet in worksheets)
		{
			sheet.cizu();
		}
		{
			WorksheetRefRemapper remapper = worksheets.cjef(options);
			context = new ExportContext3(remapper, workbook, options);
			// The two extra parts are added only when the context has auis, and before sheetCount
			// is read, so the count includes any sheets they add.
			if (context.auis != null)
			{
				worksheets.cjef(new CommentsDrawing(context.auis));
				worksheets.cjef(new SheetNameRegistry(context.auis));
			}
			sheetCount = worksheets.Count;
			sheetSources = new SheetIndexSource[sheetCount];
			for (int index = 0; index < sheetCount; index++)
			{
				// Chart sheets get no index source, because WriteSheets writes them with
				// ChartRecordWriter.
				if (worksheets[index].Type != Aspose.Cells.SheetType.Chart)
				{
					sheetSources[index] = new SheetIndexSource(context, index);
				}
			}
			// Numbers only the first cache whose cghz is 0: with cgjo at 3 and ids 1, 0, 0, the
			// second cache gets 4 and the third keeps 0.
			if (worksheets.cjdy != null)
			{
				foreach (Aspose.Cells.Pivot.PivotCache cache in worksheets.cjdy)
				{
					if (cache.cghz == 0)
					{
						worksheets.cjdy.cgjo++;
						cache.cghz = worksheets.cjdy.cgjo;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Seekable streams are written to directly; any other stream receives a copy of an in-memory
	/// save.
	/// </summary>
	public void Close(System.IO.Stream stream)
	{
		if (stream.CanSeek)
		{
			SaveToStream(stream);
			return;
		}
		System.IO.MemoryStream buffer = new System.IO.MemoryStream();
		SaveToStream(buffer);
		// WriteTo copies the whole buffer whatever its Position, so the buffer does not need
		// rewinding.
		buffer.WriteTo(stream);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int Count()
	{
		return 16777237;
	}

	public void Finish()
	{
		// Finishing is the same as disposing; once the references are dropped the saver cannot
		// save again.
		Dispose();
	}

	public void Dispose()
	{
		sheetSources = null;
		saveOptions = null;
		workbook = null;
		worksheets = null;
		savedRecords = null;
		drawingStates = null;
		// The context is disposed before it is dropped, because ExportContext3 holds resources of
		// its own.
		context.Dispose();
		context = null;
		System.GC.SuppressFinalize(this);
	}

	internal void SaveToStream(System.IO.Stream stream)
	{
		// True when the collection has no storage yet; WriteWorkbookStream then creates one, and
		// RestoreState(true) removes it again after serialization.
		bool createdContext = worksheets.cjek() == null;
		workbook.citd();
		// With an existing storage and Settings.ciuv set, only the property streams are rewritten
		// and the existing storage is serialized; no sheet records are written.
		if (!createdContext && workbook.Settings.ciuv)
		{
			WriteDocumentProperties(workbook.Worksheets, context);
			worksheets.cjek().udr(stream);
		}
		else
		{
			// A non-null auit selects a temporary file in that location for the workbook stream
			// instead of memory; the file is closed and deleted on success and on failure alike.
			if (context.auit != null)
			{
				string tempPath = context.auit + StringTable.xjd(-301926731);
				System.IO.FileStream tempFile = System.IO.File.Create(tempPath);
				try
				{
					WriteWorkbookStream(tempFile);
					worksheets.cjek().udr(stream);
					RestoreState(createdContext);
					tempFile.Close();
					System.IO.File.Delete(tempPath);
				}
				catch (System.Exception ex)
				{
					tempFile.Close();
					System.IO.File.Delete(tempPath);
					// CellsException passes through unchanged; any other exception is reported,
					// then rethrown as an IO CellsException with its message appended to a fixed
					// prefix.
					if (ex is Aspose.Cells.CellsException)
					{
						throw (Aspose.Cells.CellsException)ex;
					}
					ExceptionFormatter.ReportException(ex);
					throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.xjd(-301928199) + ex.Message);
				}
			}
			else
			{
				System.IO.MemoryStream workbookStream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream();
				WriteWorkbookStream(workbookStream);
				// Ext data goes into the storage after the workbook stream is added but before the
				// storage is serialized by udr.
				WriteCustomParts(worksheets.cjek());
				worksheets.cjek().udr(stream);
				RestoreState(createdContext);
				workbookStream.Close();
				workbookStream = null;
			}
		}
	}

	internal void WriteCustomParts(EncryptionContext encryptionContext)
	{
		// Nothing is written unless cism exists and its cdgf is greater than zero.
		if (worksheets.cjet().cism != null && worksheets.cjet().cism.cdgf() > 0)
		{
			ExtDataWriter writer = new ExtDataWriter(worksheets.cjet().cism);
			writer.agef(encryptionContext);
		}
	}

	private void WriteWorkbookStream(System.IO.Stream stream)
	{
		BinaryStreamWriter writer = new BinaryStreamWriter(stream);
		recordWriter = new BinaryRecordWriter(writer, 8224);
		// A storage with package kind bgjy is created when none exists, so every later udu call
		// has a target.
		if (worksheets.cjek() == null)
		{
			worksheets.cjef(new EncryptionContext(PackageKind.bgjy));
		}
		extraStream = worksheets.cjek().udu().OpenStream(StringTable.xjd(-301428396));
		// If the storage already holds this stream and Settings.civg is off, extraStream stays
		// null and the stored stream is left as it is; otherwise a new empty stream is used and
		// replaces the stored one at the end only if something was written to it.
		if (extraStream != null && !workbook.Settings.civg)
		{
			extraStream = null;
		}
		else
		{
			extraStream = new System.IO.MemoryStream();
		}
		if (worksheets.cjdi != null)
		{
			worksheets.cjdi.ciox(worksheets.cjek());
		}
		// WriteEmbeddedWorkbook runs before WriteSheets, so the name it adds and
		// context.RichValueIndex already exist when the workbook records are written.
		WriteContentTypeParts();
		WriteEmbeddedWorkbook();
		WriteSheets(writer);
		// Added after WriteSheets, so the stream holds the workbook records and every sheet.
		worksheets.cjek().udu().Add(StringTable.xjd(-301338789), stream);
		if (extraStream != null && extraStream.Length > 0L)
		{
			worksheets.cjek().udu()[StringTable.xjd(-301428396)] = extraStream;
		}
		// An XML map stream is built only when maps exist and the storage lacks one, so an
		// existing map stream is kept.
		if (worksheets.XmlMaps.Count > 0 && worksheets.cjek().udu().OpenStream(StringTable.xjd(-301428386)) == null)
		{
			System.IO.MemoryStream mapStream = new System.IO.MemoryStream();
			XmlStreamWriter xmlWriter = new XmlStreamWriter(mapStream, System.Text.Encoding.UTF8);
			worksheets.XmlMaps.cjjj(string.Empty);
			new XmlMapsWriter(worksheets.cjet(), true).Write(xmlWriter);
			xmlWriter.Flush();
			worksheets.cjek().udu().SetStream(StringTable.xjd(-301428386), mapStream);
		}
		WritePivotCaches();
		if (worksheets.cjet().Settings.Shared)
		{
			// In a shared workbook with no revision entries and no revision stream, cjgn().chng()
			// is called, and the following check is then made again.
			if (worksheets.cjee == null || worksheets.cjee.Count <= 0)
			{
				if (worksheets.cjek().udu().OpenStream(StringTable.xjd(-300958608)) == null)
				{
					worksheets.cjgn().chng();
				}
			}
			// With revision entries, two streams are written: the revision records and a second
			// one from SharedNamesWriter.
			if (worksheets.cjee != null && worksheets.cjee.Count > 0)
			{
				System.IO.MemoryStream revisionStream = new System.IO.MemoryStream();
				BinaryStreamWriter revisionWriter = new BinaryStreamWriter(revisionStream);
				RevisionWriter2 revisions = new RevisionWriter2(worksheets.cjet(), context.XlsOptions);
				revisions.WriteAll(revisionWriter);
				worksheets.cjek().udu().SetStream(StringTable.xjd(-300958608), revisionStream);
				revisionStream = new System.IO.MemoryStream();
				revisionWriter = new BinaryStreamWriter(revisionStream);
				SharedNamesWriter namesWriter = new SharedNamesWriter();
				namesWriter.awiq(revisionWriter);
				worksheets.cjek().udu()[StringTable.xjd(-300958619)] = revisionStream;
			}
		}
		else
		{
			// A workbook that is not shared loses the stream that the shared branch writes under
			// this name.
			worksheets.cjek().udu().Remove(StringTable.xjd(-300958619));
		}
		for (int sheetIndex = 0; sheetIndex < sheetCount; sheetIndex++)
		{
			Aspose.Cells.Worksheet sheet = worksheets[sheetIndex];
			// Sheets where cjat is false or OleObjects.cech is true add no OLE storages.
			if (!sheet.cjat() || sheet.OleObjects.cech())
			{
				continue;
			}
			// This stream is written once from a fixed byte array, the first time a sheet with OLE
			// objects is reached.
			if (worksheets.cjek().udu().OpenStream(StringTable.xjd(-301926745)) == null)
			{
				byte[] data = PathHelper.avwz;
				System.IO.MemoryStream dataStream = new System.IO.MemoryStream();
				dataStream.Write(data, 0, data.Length);
				worksheets.cjek().udu().SetStream(StringTable.xjd(-301926745), dataStream);
			}
			foreach (Aspose.Cells.Drawing.OleObject oleObject in sheet.ciyr)
			{
				// Objects where cebh is true, or that have no ObjectData, are skipped;
				// RestoreState also leaves the storages of cebh objects alone.
				if (oleObject.cebh())
				{
					continue;
				}
				if (oleObject.ObjectData == null)
				{
					continue;
				}
				// Each object's child storage is named by a fixed prefix plus its cecc number, and
				// RestoreState removes it by the same name.
				string storageName = StringTable.xjd(-301428415) + NumberFormatter.FormatIntVariantL(oleObject.cecc());
				// The cebt case writes two streams when ceas is present (ceas and cear), otherwise
				// one stream from cebr.
				if (oleObject.cebt())
				{
					CompoundStorage storage = new CompoundStorage(oleObject.cecd());
					if (oleObject.ceas != null)
					{
						storage.SetStream(StringTable.xjd(-301418648), new System.IO.MemoryStream(oleObject.ceas));
						storage.SetStream(StringTable.xjd(-301418659), new System.IO.MemoryStream(oleObject.cear));
					}
					else
					{
						System.IO.MemoryStream contentStream = new System.IO.MemoryStream(oleObject.cebr());
						storage.SetStream(StringTable.xjd(-301418648), contentStream);
					}
					worksheets.cjek().udu().AddChild(storageName, storage);
					continue;
				}
				if (oleObject.cebo())
				{
					CompoundStorage packageStorage = new CompoundStorage(oleObject.cecd());
					System.IO.MemoryStream packageStream = new System.IO.MemoryStream(oleObject.ObjectData);
					packageStorage.SetStream(StringTable.xjd(-301339443), packageStream);
					worksheets.cjek().udu().AddChild(storageName, packageStorage);
					continue;
				}
				// Data that cfcl recognises is parsed as a compound file and its root storage is
				// attached with cecd as its id.
				if (Aspose.Cells.FileFormatUtil.cfcl(oleObject.ObjectData))
				{
					EncryptionContext embedded = new EncryptionContext(new System.IO.MemoryStream(oleObject.ObjectData));
					CompoundStorage embeddedStorage = embedded.udu();
					embeddedStorage.SetStorageId(oleObject.cecd());
					// A MAPI message root that lacks the named child is wrapped in a new storage
					// under that name.
					if (oleObject.cebu() == Aspose.Cells.FileFormatType.MapiMessage && embeddedStorage.GetChild(StringTable.xjd(-301400135)) == null)
					{
						CompoundStorage wrapper = new CompoundStorage(oleObject.cecd());
						wrapper.AddChild(StringTable.xjd(-301400135), embeddedStorage);
						embeddedStorage = wrapper;
					}
					worksheets.cjek().udu().AddChild(storageName, embeddedStorage);
					continue;
				}
				// Any other data goes into a new storage as one stream.
				CompoundStorage rawStorage = new CompoundStorage(oleObject.cecd());
				System.IO.MemoryStream rawStream = new System.IO.MemoryStream(oleObject.ObjectData);
				rawStorage.SetStream(StringTable.xjd(-301418659), rawStream);
				worksheets.cjek().udu().AddChild(storageName, rawStorage);
			}
		}
		WriteDocumentProperties(workbook.Worksheets, context);
		// Encryption is chosen in this order: context.Context, then auiv, then the workbook
		// password; a null or empty password leaves the stream unencrypted.
		if (context.Context != null)
		{
			Encrypt(stream, worksheets.cjek(), context.Context);
		}
		else if (context.auiv != null)
		{
			Encrypt(stream, worksheets.cjek(), context.auiv);
			// auiv is cleared after use, so it encrypts one save only.
			context.auiv = null;
		}
		else
		{
			if (string.IsNullOrEmpty(workbook.Settings.Password))
			{
				return;
			}
			KeyCodec codec = new KeyCodec(workbook.Settings.Password);
			Encrypt(stream, worksheets.cjek(), codec);
		}
	}

	private void WritePivotCaches()
	{
		// Does nothing without pivot caches; the cache storage is created on first need with an
		// empty Guid.
		if (worksheets.cjgg() == null || worksheets.cjgg().Count <= 0)
		{
			return;
		}
		CompoundStorage storage = worksheets.cjek().udu().GetChild(StringTable.xjd(-301927610));
		if (storage == null)
		{
			storage = new CompoundStorage(System.Guid.Empty);
			worksheets.cjek().udu().AddChild(StringTable.xjd(-301927610), storage);
		}
		if (context.PivotCaches != null)
		{
			foreach (PivotCacheBuilder builder in context.PivotCaches)
			{
				PivotCacheWriter2 writer = new PivotCacheWriter2(builder);
				System.IO.MemoryStream cacheStream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream();
				writer.WriteCache(cacheStream);
				string streamName = NumberFormatter.FormatIntVariantJ(builder.SourceCache.cghz);
				// A stream already stored under the cache's cghz name is kept, so caches with
				// equal ids write only once.
				if (!storage.Contains(streamName))
				{
					storage.SetStream(streamName, cacheStream);
				}
			}
		}
	}

	internal static void WriteDocumentProperties(Aspose.Cells.WorksheetCollection sheets, ExportContext3 exportContext)
	{
		// Returns without writing unless cjgd, cjge or the context's auiv is present.
		if (sheets.cjgd() == null && sheets.cjge() == null && (exportContext == null || exportContext.auiv == null))
		{
			return;
		}
		string originalVersion = null;
		if (sheets.BuiltInDocumentProperties.Contains(StringTable.xjd(-301253215)))
		{
			originalVersion = sheets.BuiltInDocumentProperties.Version;
			string[] parts = sheets.BuiltInDocumentProperties.Version.Split(new char[1] { '.' });
			// A "major.minor" version is packed for writing as (major << 16) | minor, for example
			// "12.0" becoming 786432; the string is restored after writing, and any other shape is
			// written unchanged.
			if (parts.Length == 2 && DoubleFormatter.IsDecimalString(parts[0]) && DoubleFormatter.IsDecimalString(parts[1]))
			{
				int version = (int.Parse(parts[0]) << 16) | int.Parse(parts[1]);
				sheets.BuiltInDocumentProperties[StringTable.xjd(-301253215)].Value = version;
			}
		}
		byte[] signature = ((sheets.cjdi != null) ? sheets.cjdi.cioz() : null);
		if (signature != null)
		{
			// A signature from cjdi is added as a temporary property of type 24 for this write
			// only and is removed afterwards.
			sheets.BuiltInDocumentProperties.cgvd(PropertyOwner.bjpm, 24, StringTable.xjd(-301180713), signature, false);
		}
		DocumentPropertiesWriter3 writer = new DocumentPropertiesWriter3();
		writer.WriteProperties(sheets, sheets.cjek().udu());
		if (originalVersion != null)
		{
			sheets.BuiltInDocumentProperties[StringTable.xjd(-301253215)].Value = originalVersion;
		}
		if (signature != null)
		{
			sheets.BuiltInDocumentProperties.Remove(StringTable.xjd(-301180713));
		}
	}

	private void WriteEmbeddedWorkbook()
	{
		// Runs only when saveOptions.chps or workbook.cirt.ciws is set and cjce.btbp has entries.
		if (!saveOptions.chps && !workbook.cirt.ciws)
		{
			return;
		}
		if (workbook.Worksheets.cjce == null || workbook.Worksheets.cjce.btbp == null || workbook.Worksheets.cjce.btbp.Count == 0)
		{
			return;
		}
		System.IO.Stream embeddedStream = ShapeWriter2.SaveWorkbookToMemory(workbook, saveOptions);
		if (embeddedStream != null)
		{
			worksheets.cjek().udu().Add(StringTable.xjd(-301928084), embeddedStream);
			// A name is added for the embedded workbook, its index is kept in
			// context.RichValueIndex, and it is given a fixed definition and alzf value.
			context.RichValueIndex = worksheets.Names.cgan(-1, StringTable.xjd(-301191398));
			Aspose.Cells.Name name = worksheets.Names[context.RichValueIndex];
			name.cfzb(new byte[4] { 2, 0, 28, 29 });
			name.cfyr.alzf = 11;
		}
	}

	private void WriteContentTypeParts()
	{
		// When cisi has entries but cish is null, cish is built by extracting custom properties;
		// RestoreState later removes those properties again.
		if (workbook.cisi != null && workbook.cisi.Count > 0 && workbook.cish == null)
		{
			workbook.cish = new Aspose.Cells.Properties.ContentTypePropertyCollection();
			CustomXmlSynchronizer synchronizer = new CustomXmlSynchronizer(workbook);
			synchronizer.ExtractCustomProperties();
		}
		if (workbook.cisi != null && workbook.cisi.Count > 0 || (workbook.cish != null && workbook.cish.Count > 0))
		{
			WorkbookPartWriter partWriter = new WorkbookPartWriter(workbook, worksheets.cjek());
			partWriter.bwkz();
		}
	}

	private void WriteSheets(BinaryStreamWriter writer)
	{
		// Drop-down combo boxes must exist before any record is written, because the workbook and
		// sheet records count them.
		PrepareDropDowns();
		writer.GetPosition();
		int[] offsets = new int[sheetCount];
		WorkbookWriter3 workbookWriter = new WorkbookWriter3(workbook, context);
		// Fills offsets with the stream positions of a four-byte field per sheet, which the loop
		// below patches.
		workbookWriter.WriteWorkbookRecords(writer, recordWriter, offsets);
		// An out-of-range active index is reset to 0 so that a sheet can be marked selected.
		if (worksheets.ActiveSheetIndex >= sheetCount)
		{
			worksheets.cjep(0);
		}
		worksheets[worksheets.ActiveSheetIndex].IsSelected = true;
		Aspose.Cells.AbstractInterruptMonitor monitor = context.auip.Workbook.cisg;
		for (int index = 0; index < sheetCount; index++)
		{
			// A triggered interrupt monitor stops the loop, and no further sheets are written.
			if (monitor.aocx())
			{
				break;
			}
			// Writes the sheet's start position into its workbook field and then returns to the
			// end of the stream.
			long position = writer.GetPosition();
			writer.SetPosition(offsets[index]);
			writer.WriteUInt((uint)position);
			writer.SetPosition(position);
			Aspose.Cells.Worksheet sheet = worksheets[index];
			if (sheet.Type == Aspose.Cells.SheetType.Chart)
			{
				ChartRecordWriter chartWriter = new ChartRecordWriter(worksheets, index, sheet.ciyl, writer, saveOptions, extraStream);
				chartWriter.brsi(sheet.ciyl[0]);
			}
			else
			{
				SheetWriter2 sheetWriter = new SheetWriter2(sheet, sheetSources[index], saveOptions, extraStream, originalSheetCount);
				sheetWriter.WriteBody(writer, recordWriter);
				sheetSources[index] = null;
			}
		}
	}

	private void PrepareDropDowns()
	{
		if (worksheets.cjga() != null)
		{
			savedRecords = new RecordList(worksheets.cjfz());
			savedRecords.CopyFrom(worksheets.cjfz().GetBlockIndex());
		}
		// Every sheet gets a holder, so RestoreState can index this array by sheet position.
		drawingStates = new RecordHolder[sheetCount];
		for (int index = 0; index < sheetCount; index++)
		{
			Aspose.Cells.Worksheet sheet = worksheets[index];
			drawingStates[index] = new RecordHolder();
			if (sheet.ciys != null)
			{
				// The sheet's drawing pointer is copied before any change, so RestoreState can put
				// it back.
				drawingStates[index].Context = new RecordPointer(0);
				drawingStates[index].Context.CopyFrom(sheet.ciys.cekw().nse());
			}
			int filterCount = (sheet.HasAutofilter ? sheet.AutoFilter.cbhf() : 0);
			int validationCount = (sheet.ciyw.cims() ? 1 : 0);
			int pageFieldCount = 0;
			if (sheet.cizy())
			{
				foreach (Aspose.Cells.Pivot.PivotTable pivotTable in sheet.cixz)
				{
					Aspose.Cells.Pivot.PivotFieldCollection pageFields = pivotTable.PageFields;
					pageFieldCount += pageFields.Count;
				}
			}
			int added = filterCount + validationCount + pageFieldCount;
			if (added == 0)
			{
				continue;
			}
			drawingStates[index].Offset = added;
			if (sheet.ciys != null)
			{
				// Reserves the added ids in the shared block index at this sheet's slot; a result
				// of -1 leaves the pointer's offset unchanged.
				int newOffset = worksheets.cjfz().GetBlockIndex().InsertBlock((int)sheet.ciys.cekw().nse().GetSlot(), added);
				if (newOffset != -1)
				{
					sheet.ciys.cekw().nse().SetOffset(newOffset);
				}
			}
			if (sheet.HasAutofilter)
			{
				// One combo-box shape covers every filter column, so the counters, offset,
				// generation and block count are advanced by columns - 1 to reserve one id per
				// column.
				Aspose.Cells.Drawing.ComboBox filterBox = new Aspose.Cells.Drawing.ComboBox(sheet.cjaw(), sheet.AutoFilter);
				sheet.ciys.cekx(filterBox);
				int filterColumns = sheet.AutoFilter.cbhf();
				Aspose.Cells.Drawing.ShapeCollection shapes = sheet.ciys;
				shapes.ceku(shapes.ceky() + (filterColumns - 1));
				RecordPointer offsetPointer = sheet.ciys.cekw().nse();
				offsetPointer.SetOffset(offsetPointer.GetOffset() + (filterColumns - 1));
				RecordPointer generationPointer = sheet.ciys.cekw().nse();
				generationPointer.SetGeneration(generationPointer.GetGeneration() + (filterColumns - 1));
				worksheets.cjfz().GetBlockIndex().IncreaseCount((int)sheet.ciys.cekw().nse().GetSlot(), filterColumns - 1);
			}
			if (sheet.ciyw.cims())
			{
				Aspose.Cells.Drawing.ComboBox validationBox = new Aspose.Cells.Drawing.ComboBox(sheet.cjaw(), sheet.ciyw);
				sheet.ciys.cekx(validationBox);
				// The new combo box's ceiz value is stored back on the validation collection
				// through cimr.
				sheet.ciyw.cimr(validationBox.ceiz());
			}
			if (!sheet.cizy())
			{
				continue;
			}
			foreach (Aspose.Cells.Pivot.PivotTable pivotTable in sheet.cixz)
			{
				Aspose.Cells.Pivot.PivotFieldCollection pageFields = pivotTable.PageFields;
				if (pageFields.Count == 0)
				{
					continue;
				}
				Aspose.Cells.Drawing.ComboBox pageBox = new Aspose.Cells.Drawing.ComboBox(sheet.cjaw(), pivotTable);
				sheet.ciys.cekx(pageBox);
				// Each pivot table with page fields gets one combo box, whose ceiz value is stored
				// in cgln and whose counters advance by page fields - 1.
				pageFields.cgln = pageBox.ceiz();
				Aspose.Cells.Drawing.ShapeCollection pivotShapes = sheet.ciys;
				pivotShapes.ceku(pivotShapes.ceky() + (pageFields.Count - 1));
				RecordPointer offsetPointer = sheet.ciys.cekw().nse();
				offsetPointer.SetOffset(offsetPointer.GetOffset() + (pageFields.Count - 1));
				RecordPointer generationPointer = sheet.ciys.cekw().nse();
				generationPointer.SetGeneration(generationPointer.GetGeneration() + (pageFields.Count - 1));
				worksheets.cjfz().GetBlockIndex().IncreaseCount((int)sheet.ciys.cekw().nse().GetSlot(), pageFields.Count - 1);
			}
		}
	}

	/// <summary>
	/// Encrypts the workbook stream in place from its current position and then rewinds it; each
	/// stream in the pivot-cache storage is then encrypted and rewound to 0.
	/// </summary>
	private void Encrypt(System.IO.Stream stream, EncryptionContext encryptionContext, KeyCodec codec)
	{
		BinaryPatcher patcher = new BinaryPatcher();
		System.IO.MemoryStream cacheStream;
		long start = stream.Position;
		patcher.PatchWithAltBlockTransformer(stream, codec);
		stream.Position = start;
		CompoundStorage caches = encryptionContext.udu().GetChild(StringTable.xjd(-301927610));
		if (caches == null)
		{
			return;
		}
		for (int index = 0; index < caches.Count; index++)
		{
			// Entries in the cache storage are cast to MemoryStream, which is how WritePivotCaches
			// stores them.
			cacheStream = (System.IO.MemoryStream)caches.GetByIndex(index);
			patcher.PatchWithAltBlockTransformer(cacheStream, codec);
			cacheStream.Position = 0L;
		}
	}

	private void Encrypt(System.IO.Stream stream, EncryptionContext encryptionContext, WorkbookEncryption encryption)
	{
		BinaryPatcher patcher = new BinaryPatcher();
		System.IO.MemoryStream cacheStream;
		long start = stream.Position;
		patcher.PatchWithTransformer(stream, encryption);
		stream.Position = start;
		CompoundStorage caches = encryptionContext.udu().GetChild(StringTable.xjd(-301927610));
		if (caches == null)
		{
			return;
		}
		for (int index = 0; index < caches.Count; index++)
		{
			cacheStream = (System.IO.MemoryStream)caches.GetByIndex(index);
			patcher.PatchWithTransformer(cacheStream, encryption);
			cacheStream.Position = 0L;
		}
	}

	private void Encrypt(System.IO.Stream stream, EncryptionContext encryptionContext, CustomOptions options)
	{
		BinaryPatcher patcher = new BinaryPatcher();
		System.IO.MemoryStream cacheStream;
		long start = stream.Position;
		patcher.PatchWithOffsets(stream, options);
		stream.Position = start;
		// Entries are written to the storage for these options using saveOptions.chpr before the
		// cache streams are encrypted.
		EmbeddedStreamStore.WriteEntries(encryptionContext, options, saveOptions.chpr);
		CompoundStorage caches = encryptionContext.udu().GetChild(StringTable.xjd(-301927610));
		if (caches == null)
		{
			return;
		}
		for (int index = 0; index < caches.Count; index++)
		{
			cacheStream = (System.IO.MemoryStream)caches.GetByIndex(index);
			// options.aoop runs before each cache stream, so every stream is patched from a fresh
			// state of the options.
			options.aoop();
			patcher.PatchWithOffsets(cacheStream, options);
			cacheStream.Position = 0L;
		}
	}

	/// <summary>
	/// Reverses what the save added, using the same stream names and the state that
	/// PrepareDropDowns recorded.
	/// </summary>
	private void RestoreState(bool clearContext)
	{
		Aspose.Cells.Properties.ContentTypePropertyCollection contentTypes = worksheets.cjet().cish;
		if (contentTypes != null && contentTypes.Count > 0)
		{
			worksheets.cjek().udu().Remove(StringTable.xjd(-301380024));
			foreach (Aspose.Cells.Properties.ContentTypeProperty property in contentTypes)
			{
				worksheets.CustomDocumentProperties.Remove(property.Name);
			}
		}
		// A storage created by this save is dropped as a whole, so nothing needs removing by name.
		if (clearContext)
		{
			worksheets.cjef((EncryptionContext)null);
			return;
		}
		if (extraStream != null)
		{
			worksheets.cjek().udu().Remove(StringTable.xjd(-301428396));
		}
		worksheets.cjek().udu().Remove(StringTable.xjd(-301950039));
		worksheets.cjek().udu().Remove(StringTable.xjd(-301338789));
		if (worksheets.cjgd() != null)
		{
			worksheets.cjek().udu().Remove(StringTable.xjd(-301379677));
			worksheets.cjek().udu().Remove(StringTable.xjd(-301379703));
		}
		if (worksheets.cjgg() != null)
		{
			Aspose.Cells.Pivot.PivotCacheCollection pivotCaches = worksheets.cjgg();
			if (pivotCaches.Count > 0)
			{
				CompoundStorage cacheStorage = worksheets.cjek().udu().GetChild(StringTable.xjd(-301927610));
				foreach (Aspose.Cells.Pivot.PivotCache cache in pivotCaches)
				{
					string streamName = NumberFormatter.FormatIntVariantJ(cache.cghz);
					cacheStorage.Remove(streamName);
				}
			}
		}
		// drawingStates is indexed in enumeration order, which matches the index order used when
		// it was filled.
		int sheetIndex = -1;
		foreach (Aspose.Cells.Worksheet sheet in worksheets)
		{
			sheetIndex++;
			Aspose.Cells.Drawing.ShapeCollection shapes = sheet.ciys;
			if (shapes == null)
			{
				continue;
			}
			RecordHolder state = drawingStates[sheetIndex];
			if (state != null)
			{
				// Subtracts exactly the combo-box ids that PrepareDropDowns added, then restores
				// the pointer or calls cizn(null) where there was none.
				shapes.ceku(shapes.ceky() - state.Offset);
				if (state.Context == null)
				{
					sheet.cizn(null);
				}
				else
				{
					shapes.cekw().nse().CopyFrom(state.Context);
				}
			}
			for (int shapeIndex = 0; shapeIndex < shapes.Count; shapeIndex++)
			{
				if (shapes[shapeIndex].MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.OleObject)
				{
					continue;
				}
				Aspose.Cells.Drawing.OleObject oleObject = (Aspose.Cells.Drawing.OleObject)shapes[shapeIndex];
				// Removes the OLE storages that WriteWorkbookStream added, naming them the same
				// way.
				if (!oleObject.cebh())
				{
					worksheets.cjek().udu().Remove(StringTable.xjd(-301428415) + NumberFormatter.FormatIntVariantL(oleObject.cecc()));
				}
			}
		}
		if (savedRecords != null)
		{
			worksheets.cjfz().GetBlockIndex().CopyFrom(savedRecords);
		}
		else
		{
			worksheets.cjef((CellWriter)null);
		}
	}
}
internal sealed class CipherThree : BlockHashBase2
{
	/// <summary>
	/// Five 32-bit chaining values that ReadBytes outputs as the 20-byte result.
	/// </summary>
	private uint stateA;

	private uint stateB;

	private uint stateC;

	private uint stateD;

	private uint stateE;

	/// <summary>
	/// Number of 32-bit words buffered in the current block, from 0 to 15.
	/// </summary>
	private int wordOffset;

	/// <summary>
	/// The first 16 entries hold the block; ProcessFinal fills entries 16 to 79 from them.
	/// </summary>
	private uint[] words = new uint[80];

	public CipherThree()
	{
		Flush();
	}

	/// <summary>
	/// Copy constructor used by Snapshot, copying both base and local state.
	/// </summary>
	public CipherThree(CipherThree other)
		: base(other)
	{
		CopyState(other);
	}

	private void CopyState(CipherThree other)
	{
		CopyStateFrom(other);
		stateA = other.stateA;
		stateB = other.stateB;
		stateC = other.stateC;
		stateD = other.stateD;
		stateE = other.stateE;
		System.Array.Copy(other.words, 0, words, 0, other.words.Length);
		wordOffset = other.wordOffset;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ReadText()
	{
		// Returns a fixed name from the string table.
		return StringTable.xjd(-301426713);
	}

	/// <summary>
	/// Returns 20, the number of bytes ReadBytes writes.
	/// </summary>
	public override int Position()
	{
		return 20;
	}

	internal override void ProcessBlock(byte[] input, int offset)
	{
		// Each call reads one 32-bit word from four input bytes; the sixteenth word completes a
		// block and starts compression.
		words[wordOffset] = ByteConverter2.bujm(input, offset);
		if (++wordOffset == 16)
		{
			ProcessFinal();
		}
	}

	internal override void ProcessLength(long bitLength)
	{
		// The length takes words 14 and 15, so a block with more than 14 words is compressed
		// first; a length of 24 bits stores 0 and 24.
		if (wordOffset > 14)
		{
			ProcessFinal();
		}
		words[14] = (uint)(bitLength >> 32);
		words[15] = (uint)bitLength;
	}

	public override int ReadBytes(byte[] output, int offset)
	{
		// Pad finishes the message, then the five state words are written in order at offset,
		// offset+4 … offset+16, and Flush resets the object for reuse.
		Pad();
		ByteConverter2.bujl(stateA, output, offset);
		ByteConverter2.bujl(stateB, output, offset + 4);
		ByteConverter2.bujl(stateC, output, offset + 8);
		ByteConverter2.bujl(stateD, output, offset + 12);
		ByteConverter2.bujl(stateE, output, offset + 16);
		Flush();
		return 20;
	}

	public override void Flush()
	{
		base.Flush();
		// Standard SHA-1 starting values, set together with an empty buffer.
		stateA = 1732584193u;
		stateB = 4023233417u;
		stateC = 2562383102u;
		stateD = 271733878u;
		stateE = 3285377520u;
		wordOffset = 0;
		System.Array.Clear(words, 0, words.Length);
	}

	private static uint Choose(uint x, uint y, uint z)
	{
		// Each result bit comes from y where x has a 1 and from z where x has a 0.
		return (x & y) | (~x & z);
	}

	private static uint Parity(uint x, uint y, uint z)
	{
		return x ^ y ^ z;
	}

	private static uint Majority(uint x, uint y, uint z)
	{
		// A result bit is set when at least two of the three input bits are set.
		return (x & y) | (x & z) | (y & z);
	}

	internal override void ProcessFinal()
	{
		// Expands the 16 block words to 80, each the XOR of four earlier words rotated left by one
		// bit.
		for (int t = 16; t < 80; t++)
		{
			uint mixed = words[t - 3] ^ words[t - 8] ^ words[t - 14] ^ words[t - 16];
			words[t] = (mixed << 1) | (mixed >> 31);
		}
		uint a = stateA;
		uint b = stateB;
		uint c = stateC;
		uint d = stateD;
		uint e = stateE;
		int idx = 0;
		// Each phase runs 20 steps as four passes of five, with the roles of a to e rotating
		// inside the body so no values are shuffled between steps.
		for (int round = 0; round < 4; round++)
		{
			// One step: rotl(a,5) plus the phase function plus a schedule word plus the phase
			// constant is added to e, and b is rotated left by 30.
			e += ((a << 5) | (a >> 27)) + Choose(b, c, d) + words[idx++] + 1518500249u;
			b = (b << 30) | (b >> 2);
			d += ((e << 5) | (e >> 27)) + Choose(a, b, c) + words[idx++] + 1518500249u;
			a = (a << 30) | (a >> 2);
			c += ((d << 5) | (d >> 27)) + Choose(e, a, b) + words[idx++] + 1518500249u;
			e = (e << 30) | (e >> 2);
			b += ((c << 5) | (c >> 27)) + Choose(d, e, a) + words[idx++] + 1518500249u;
			d = (d << 30) | (d >> 2);
			a += ((b << 5) | (b >> 27)) + Choose(c, d, e) + words[idx++] + 1518500249u;
			c = (c << 30) | (c >> 2);
		}
		for (int round = 0; round < 4; round++)
		{
			e += ((a << 5) | (a >> 27)) + Parity(b, c, d) + words[idx++] + 1859775393u;
			b = (b << 30) | (b >> 2);
			d += ((e << 5) | (e >> 27)) + Parity(a, b, c) + words[idx++] + 1859775393u;
			a = (a << 30) | (a >> 2);
			c += ((d << 5) | (d >> 27)) + Parity(e, a, b) + words[idx++] + 1859775393u;
			e = (e << 30) | (e >> 2);
			b += ((c << 5) | (c >> 27)) + Parity(d, e, a) + words[idx++] + 1859775393u;
			d = (d << 30) | (d >> 2);
			a += ((b << 5) | (b >> 27)) + Parity(c, d, e) + words[idx++] + 1859775393u;
			c = (c << 30) | (c >> 2);
		}
		for (int round = 0; round < 4; round++)
		{
			e += ((a << 5) | (a >> 27)) + Majority(b, c, d) + words[idx++] + 2400959708u;
			b = (b << 30) | (b >> 2);
			d += ((e << 5) | (e >> 27)) + Majority(a, b, c) + words[idx++] + 2400959708u;
			a = (a << 30) | (a >> 2);
			c += ((d << 5) | (d >> 27)) + Majority(e, a, b) + words[idx++] + 2400959708u;
			e = (e << 30) | (e >> 2);
			b += ((c << 5) | (c >> 27)) + Majority(d, e, a) + words[idx++] + 2400959708u;
			d = (d << 30) | (d >> 2);
			a += ((b << 5) | (b >> 27)) + Majority(c, d, e) + words[idx++] + 2400959708u;
			c = (c << 30) | (c >> 2);
		}
		for (int round = 0; round < 4; round++)
		{
			e += ((a << 5) | (a >> 27)) + Parity(b, c, d) + words[idx++] + 3395469782u;
			b = (b << 30) | (b >> 2);
			d += ((e << 5) | (e >> 27)) + Parity(a, b, c) + words[idx++] + 3395469782u;
			a = (a << 30) | (a >> 2);
			c += ((d << 5) | (d >> 27)) + Parity(e, a, b) + words[idx++] + 3395469782u;
			e = (e << 30) | (e >> 2);
			b += ((c << 5) | (c >> 27)) + Parity(d, e, a) + words[idx++] + 3395469782u;
			d = (d << 30) | (d >> 2);
			a += ((b << 5) | (b >> 27)) + Parity(c, d, e) + words[idx++] + 3395469782u;
			c = (c << 30) | (c >> 2);
		}
		// The compressed values are added to the chaining state; only the 16 block words are
		// cleared, since entries 16 to 79 are rebuilt every time.
		stateA += a;
		stateB += b;
		stateC += c;
		stateD += d;
		stateE += e;
		wordOffset = 0;
		System.Array.Clear(words, 0, 16);
	}

	public override CounterModeCipher Snapshot()
	{
		// Returns an independent copy, so hashing can continue from this point more than once.
		return new CipherThree(this);
	}

	public override void Restore(CounterModeCipher other)
	{
		// The argument must be a CipherThree; any other type fails the cast.
		CipherThree source = (CipherThree)other;
		CopyState(source);
	}
}
