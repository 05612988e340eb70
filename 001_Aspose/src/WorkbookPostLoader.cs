/*
 * Reads the parts of a zip-packaged workbook into a Workbook, one overridden loader step per part
 * kind, plus three static helpers that open an archive of their own for revisions, embedded chart
 * workbooks and SmartArt copies. Most steps resolve an entry path, record it in
 * loadContext.Bindings with an empty value, open it with StreamHelper.OpenEntry, hand the reader
 * to a part-specific decoder and close it. loadContext, package and workbook are shared by all
 * steps, and several steps read lists that loadContext must already hold. A missing entry usually
 * ends a step quietly; some steps raise an IO warning and set IsReading.
 */
using System;
using System.IO;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Pivot;
using Aspose.Cells.Revisions;

internal class WorkbookPostLoader : RichValueLoader
{
	internal WorkbookPostLoader(Aspose.Cells.Workbook wb, LoadOptions loadOptions) : base(wb, loadOptions)
	{
	}

	/// <summary>
	/// Only calls Dispose; afterwards loadContext, workbook and package are null, so no load step
	/// on this instance can run again.
	/// </summary>
	public void CloseWorkbook()
	{
		this.Dispose();
	}

	public override void Dispose()
	{
		// The context is disposed before its reference is dropped; loader, set by LoadVbaProject,
		// is released as well.
		if (loadContext != null)
			loadContext.Dispose();
		loadContext = null;
		loader = null;
		workbook = null;
		package = null;
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Only a signed workbook gets a signature reader, built over the same package and stored on
	/// the workbook.
	/// </summary>
	internal override void InitSignatureStore()
	{
		if (workbook.IsDigitallySigned)
		{
			workbook.ciso = new PackageSignatureReader(package);
		}
	}

	/// <summary>
	/// Converts the cfza value of each defined name into cfyr.alzg through the drawing writer,
	/// skipping names whose alzg is already set and walking from the last name to the first. The
	/// writer is created on first need, and adsa runs at most once, always before the first
	/// conversion, whether or not the writer already existed.
	/// </summary>
	internal override void ResolveDefinedNames()
	{
		// An empty name list returns before the writer is touched.
		if (workbook.Worksheets.cjcq.Count == 0)
			return;

		if (loadContext.drawingWriter != null)
		{
			loadContext.drawingWriter.adsa();
		}

		NameCollection names = workbook.Worksheets.cjcq;
		for (int i = names.Count - 1; i > -1; --i)
		{
			Name n = names[i];
			if (n.cfza != null && n.cfyr.alzg == null)
			{
				if (loadContext.drawingWriter == null)
				{
					loadContext.InitializeDrawingWriter();
					loadContext.drawingWriter.adsa();
				}

				// SheetIndex is one-based here: a name with SheetIndex 3 points the writer at
				// Worksheets[2], while zero or less takes the byeu path.
				if (n.SheetIndex > 0)
				{
					loadContext.drawingWriter.adry(workbook.Worksheets[n.SheetIndex - 1]);
				}
				else
				{
					loadContext.drawingWriter.byeu();
				}

				// adro is reset for every name before akji, so a conversion never sees the
				// previous name's cfyr.
				loadContext.drawingWriter.adro = n.cfyr;

				n.cfyr.alzg = loadContext.drawingWriter.akji(n.cfza);
			}
		}
	}

	/// <summary>
	/// For each sheet where cjaa() holds, an existing drawing writer first prepares it through adry
	/// and adsk, then ciya.ciga runs with the shared context; when no writer was created, only the
	/// ciga step runs.
	/// </summary>
	internal override void ApplySheetSettings()
	{
		foreach (Worksheet sheet in workbook.Worksheets)
		{
			if (sheet.cjaa())
			{
				if (this.loadContext.drawingWriter != null)
				{
					this.loadContext.drawingWriter.adry(sheet);
					this.loadContext.drawingWriter.adsk();
				}

				sheet.ciya.ciga(this.loadContext);
			}
		}
	}

	internal override void LoadPrimaryPart()
	{
		// Marker names the workbook part; it is recorded in Bindings before opening, so it is
		// recorded even when the entry is absent.
		string name = this.loadContext.Marker;

		this.loadContext.Bindings[name] = "";

		WorkbookReader decoder = new WorkbookReader(this.loadContext);
		XmlTokenReader file = StreamHelper.OpenEntry(this.package, name, true);

		if (file == null)
		{
			return;
		}

		decoder.ReadWorkbook(file, true);
		file.Close();
	}

	internal override void LoadSecondaryPart()
	{
		// Reads the same Marker part as LoadPrimaryPart, but through ReadExternalLinks and without
		// adding a Bindings entry.
		string name = this.loadContext.Marker;

		WorkbookReader decoder = new WorkbookReader(this.loadContext);
		XmlTokenReader file = StreamHelper.OpenEntry(this.package, name, true);
		if (file == null)
		{
			return;
		}

		decoder.ReadExternalLinks(file);
		file.Close();
	}

	/// <summary>
	/// For every ExternalReference in loadContext.Objects, reads its relationships part first, when
	/// present, into a table, and passes that table to igr, which reads the link part. Each link
	/// runs in its own try block, so a failure becomes an IO warning through the workbook's
	/// WarningCallback and the loop goes on with the next link.
	/// </summary>
	internal override void LoadExternalLinks()
	{
		ExternalReference obj;
		int i;
		string names;
		ArrayList SFO;
		SFO = this.loadContext.Objects;

		if (SFO.Count == 0)
		{
			return;
		}

		for (i = 0; (i < SFO.Count); i++)
		{
			try
			{
				obj = (ExternalReference)SFO[i];
				// When awvv starts with a fixed prefix, its first four characters are dropped and
				// the shortened path is written back to the reference.
				if (obj.awvv.StartsWith(StringTable.xjd(-301099727)))
				{
					obj.awvv = obj.awvv.Substring(4);
				}
				string rels = StringTable.xjd(-301383600) + obj.awvv;
				// The relationships path is a fixed root, the link's directory, a separator, its
				// file name and a fixed suffix.
				names = StringTable.xjd(-301383600) + Path.GetDirectoryName(obj.awvv) + StringTable.xjd(-301431851) + Path.GetFileName(obj.awvv) + StringTable.xjd(-301383580);

				// hash stays null when the relationships entry is absent, and igr then receives
				// null.
				Hashtable hash = null;
				if (package.EntryExists(names, true) != -1)
				{
					loadContext.Bindings[names] = "";

					XmlTokenReader tempFile = StreamHelper.OpenEntry(package, names, true);
					hash = ChartBindingResolver.bajw(tempFile, loadContext, names);
					tempFile.Close();
				}

				loadContext.Bindings[rels] = "";

				XmlTokenReader file = StreamHelper.OpenEntry(package, rels, true);
				if (file != null)
				{
					igr sharedDecoder = new igr(loadContext, hash);
					sharedDecoder.bmsl(file);
					file.Close();
				}
			}
			catch (System.Exception e)
			{
				WarningInfo warning = new WarningInfo(Aspose.Cells.ExceptionType.IO, e.Message);
				workbook.Settings.WarningCallback.Warning(warning);
			}
		}
	}

	/// <summary>
	/// Loads revision logs from the archive into the collection returned by wb.Worksheets.cjgn,
	/// using the header and log paths carried in options; a null header path ends the call at once.
	/// Headers, then logs, then the headers' relationships are read, each only if its entry exists,
	/// and every log whose chmi.chls is set is filled from the part that relationship points to. If
	/// the reader sets arkk, the collection's chnf flag is cleared.
	/// </summary>
	internal static void MergeRevisions(Workbook wb, ZipArchive manager, ReaderOptions options)
	{
		XmlTokenReader file = null;
		RevisionLogCollection logs;
		string headersPath = options.adpz;
		int i;
		Hashtable hash;
		string relsPath;
		RevisionLog log;
		string logPath = options.adqa;
		if (headersPath == null)
			return;

		logs = wb.Worksheets.cjgn();

		// EntryExists returns -1 for an absent entry, the test every entry check in this class
		// uses.
		if (manager.EntryExists(headersPath, false) != -1)
		{
			file = StreamHelper.OpenEntry(manager, headersPath, true);

			RevisionLogCollectionReader headersReader = new RevisionLogCollectionReader(logs);
			headersReader.ReadLogs(file);

			file.Close();
		}

		if (manager.EntryExists(logPath, false) != -1)
		{
			file = StreamHelper.OpenEntry(manager, logPath, true);

			RevisionLogReader logReader = new RevisionLogReader(logs);
			logReader.ReadRevisionLogs(file);

			file.Close();
		}

		hash = null;
		relsPath = StringTable.xjd(-301090698) + Path.GetFileName(headersPath) + StringTable.xjd(-301383580);

		if (manager.EntryExists(relsPath, false) != -1)
		{
			file = StreamHelper.OpenEntry(manager, relsPath, true);
			hash = ChartBindingResolver.bajw(file, (WorkbookLoadContext)null, relsPath);
			file.Close();
		}

		// One RevisionReader is shared by all logs, so arkk reflects every log read.
		RevisionReader reader = new RevisionReader(wb, options);
		for (i = 0; i < logs.Count; i++)
		{
			log = logs[i];

			if (!string.IsNullOrEmpty(log.chmi.chls) && hash != null)
			{
				FilePathInfo rs = (FilePathInfo)hash[log.chmi.chls];
				file = StreamHelper.OpenEntry(manager, StringTable.xjd(-301090724) + rs.resolvedPath, true);
				if (file != null)
				{
					reader.ReadRevisions(file, log);
					file.Close();
				}
			}
		}
		if (reader.arkk)
		{
			logs.chnf = false;
		}
	}

	/// <summary>
	/// Reads the styles part found by bjvh under ayz.Styles in two passes over two separate
	/// openings of the entry, ReadStyleSheet first and ReadStylesPart second; the second pass needs
	/// a fresh reader because the first one has been read to its end.
	/// </summary>
	internal override void LoadDrawingParts()
	{
		XmlTokenReader file;
		string name = this.bjvh(ayz.Styles, StringTable.xjd(-301310148), true)[0];

		this.loadContext.Bindings[name] = "";
		StylesReader decoder = new StylesReader(this.loadContext);
		file = StreamHelper.OpenEntry(this.package, name, true);
		if (file == null)
		{
			return;
		}

		decoder.ReadStyleSheet(file);
		file.Close();

		file = StreamHelper.OpenEntry(this.package, name, true);
		decoder.ReadStylesPart(file);
		file.Close();
	}

	/// <summary>
	/// Resolves the theme part through ayz.Theme and reads it with gvx; unlike the styles step, the
	/// path is recorded in Bindings only after the entry opened.
	/// </summary>
	internal override void LoadThemeParts()
	{
		XmlTokenReader file;
		string[] names = this.bjvh(ayz.Theme, StringTable.xjd(-301078388), false);
		file = StreamHelper.OpenEntry(this.package, names[0], true);
		if (file == null)
		{
			return;
		}

		this.loadContext.Bindings[names[0]] = "";

		gvx decoder = new gvx(this.loadContext);
		decoder.bezv(file);
		file.Close();
	}

	/// <summary>
	/// Reads the volatile dependencies part four nested elements deep, each level matching one
	/// fixed element name and skipping any other sibling. Innermost matching elements with
	/// attributes go to MarkVolatileCell with a sheetCells cache shared across them. A false result
	/// sets cirt.ciuu.cfkd on the source workbook and ends reading. Exceptions are reported only
	/// when ExceptionFormatter.ShouldLog allows it and are otherwise swallowed; the file is closed
	/// either way.
	/// </summary>
	internal override void ApplyArrayFormulas()
	{
		string[] names = this.bjvh(ayz.VolatileDependencies, StringTable.xjd(-301177101), false);
		XmlTokenReader file = StreamHelper.OpenEntry(this.package, names[0], true);
		if (file == null)
			return;

		file.MoveToContent();
		if (!IsOpenElement(file, StringTable.xjd(-301177124)))
		{
			file.Close();
			return;
		}

		// sheetCells maps a sheet's TabId to its Cells; its initial capacity is the worksheet
		// count.
		Hashtable sheetCells = new Hashtable(this.loadContext.SourceWorkbook.Worksheets.Count);
		try
		{
			// Each level reads past its start tag and loops until that element's end tag.
			file.Read();
			while (file.GetNodeType() != NodeKind2.EndElement)
			{
				file.MoveToContent();
				if (!IsOpenElement(file, StringTable.xjd(-301177139)))
				{
					file.SkipElementContent();
					continue;
				}

				file.Read();
				while (file.GetNodeType() != NodeKind2.EndElement)
				{
					file.MoveToContent();
					if (!IsOpenElement(file, StringTable.xjd(-301241750)))
					{
						file.SkipElementContent();
						continue;
					}

					file.Read();
					while (file.GetNodeType() != NodeKind2.EndElement)
					{
						file.MoveToContent();
						if (!IsOpenElement(file, StringTable.xjd(-301177281)))
						{
							file.SkipElementContent();
							continue;
						}

						file.Read();
						while (file.GetNodeType() != NodeKind2.EndElement)
						{
							file.MoveToContent();
							if (file.GetNodeType() == NodeKind2.Element && file.GetQualifiedName() == StringTable.xjd(-301410845) && file.HasAttributes())
							{
								if (!this.MarkVolatileCell(file, sheetCells))
								{
									this.loadContext.SourceWorkbook.cirt.ciuu.cfkd = true;
									file.Close();
									return;
								}
							}
							file.SkipElementContent();
						}
						// Steps past the end tag of the finished child so the enclosing loop sees
						// its next sibling.
						file.Read();
					}
					file.Read();
				}
				file.Read();
			}
		}
		catch (System.Exception e)
		{
			if (ExceptionFormatter.ShouldLog())
				ExceptionFormatter.ReportException(e);
		}
		file.Close();
	}

	/// <summary>
	/// Empty elements count as no match and are skipped; entering a nested loop for one would wait
	/// for an end tag that never comes.
	/// </summary>
	private static bool IsOpenElement(XmlTokenReader reader, string name)
	{
		return reader.GetNodeType() == NodeKind2.Element && reader.GetQualifiedName() == name && !reader.IsEmptyElement();
	}

	/// <summary>
	/// Scans the attributes of one cell element: a name starting with 'r' is parsed as a cell
	/// reference, one starting with 's' as a sheet id defaulting to -1. It returns true, leaving
	/// the element ignored, when either value is absent or the reference is invalid. It returns
	/// false when no worksheet has that TabId, or the addressed cell has no record or holds no
	/// formula; otherwise the formula is flagged through avdo(true).
	/// </summary>
	private bool MarkVolatileCell(XmlTokenReader reader, Hashtable sheetCells)
	{
		int[] cell = null;
		int sheetId = -1;
		while (reader.MoveToNextAttribute())
		{
			ContextState node = reader.GetCurrentNode();
			// With attributes r then s, the cell parses, the scan continues, s is read and the
			// scan stops; with s then r, the sheet id is read first and the scan ends after r.
			char first = reader.GetQualifiedName()[0];
			if (first == 'r')
			{
				cell = CellsHelper.cbpb(node.bgqi, node.bgqj, node.bgqo(), false, 1048575, 16383);
				if (cell != null && cell[0] >= 0 && cell[1] >= 0)
				{
					continue;
				}
				// An invalid or negative reference clears the sheet id, so the next check treats
				// the element as ignored.
				sheetId = -1;
				break;
			}
			if (first == 's')
			{
				sheetId = reader.ReadValueInt(-1);
				if (cell != null)
				{
					break;
				}
			}
		}

		if (sheetId <= -1 || cell == null)
			return true;

		object cells = sheetCells[sheetId];
		// The first lookup of a sheet id walks the worksheets for a matching TabId; later lookups
		// hit the cache.
		if (cells == null)
		{
			foreach (Worksheet sheet in this.loadContext.SourceWorkbook.Worksheets)
			{
				if (sheet.TabId == sheetId)
				{
					cells = sheet.Cells;
					break;
				}
			}
			if (cells == null)
				return false;
			sheetCells.Add(sheetId, cells);
		}

		// cell[0] selects the row entry and cell[1] builds the key record passed to vyf.
		CellRecord4 record = ((Cells)cells).Rows.chom.vyf(cell[0], new CellRecord4(cell[1]), 4);
		if (record == null || record.bwad != ValueKind5.Formula)
			return false;
		((FormulaCell)record.bwae).avdo(true);
		return true;
	}

	/// <summary>
	/// Reads the shared strings part found through ayz.SharedStrings with a SharedStringReader kept
	/// in the loader field, which LoadSheetData later hands to each sheet parser. Any failure
	/// closes the entry, raises an IO warning and sets IsReading; the field still holds the reader
	/// created before the failure.
	/// </summary>
	internal override void LoadVbaProject()
	{
		XmlTokenReader file;
		string name = this.bjvh(ayz.SharedStrings, StringTable.xjd(-301080118), true)[0];
		this.loadContext.Bindings[name] = "";
		file = StreamHelper.OpenEntry(this.package, name, true);
		if (file == null)
		{
			return;
		}

		try
		{
			loader = new SharedStringReader(loadContext);
			loader.ReadSharedStrings(file);
			file.Close();
		}
		catch (Exception)
		{
			file.Close();
			WarningInfo warning = new WarningInfo(Aspose.Cells.ExceptionType.IO, StringTable.xjd(-301338872));
			workbook.Settings.WarningCallback.Warning(warning);
			loadContext.IsReading = true;
		}
	}

	/// <summary>
	/// The path is the first adaz result over the sheet's third path entry and the relation's
	/// resolved path, recorded in Bindings only after opening succeeds.
	/// </summary>
	internal override void LoadChartPart(SheetContext3 context, FilePathInfo info)
	{
		string name = EnumStringConverter.adaz(context.lzy[2], info.resolvedPath, false)[0];
		XmlTokenReader file = StreamHelper.OpenEntry(this.package, name, true);
		if (file == null)
		{
			return;
		}
		this.loadContext.Bindings[name] = "";
		ChartPartReader2 decoder = new ChartPartReader2(context);

		decoder.ReadSheet(file);
		file.Close();
	}

	/// <summary>
	/// Builds the entry name from a fixed prefix and the file name of the resolved path; an absent
	/// entry returns before Bindings is touched. The table object goes through to
	/// QueryTableBuilder.
	/// </summary>
	internal override void LoadImagePart(SheetContext3 context, FilePathInfo info, object table)
	{
		string emptyName = StringTable.xjd(-301090450) + Path.GetFileName(info.resolvedPath);
		if (this.package.EntryExists(emptyName, true) == -1)
		{
			return;
		}
		this.loadContext.Bindings[emptyName] = "";
		XmlTokenReader file = StreamHelper.OpenEntry(this.package, emptyName, true);

		QueryTableBuilder decoder = new QueryTableBuilder(context, table, emptyName);
		decoder.lnl(file);
		file.Close();
	}

	/// <summary>
	/// Reads the part at the first path with TableReader, then the relationships part at the second
	/// path. Relations of either of two fixed types are loaded at once through LoadImagePart
	/// against the table just read; all others are collected by rootPath into the table's ciby,
	/// which is set only when at least one remains. Two such relations sharing a rootPath make
	/// Hashtable.Add throw.
	/// </summary>
	internal override void LoadPivotParts(SheetContext3 context, FilePathInfo info)
	{
		string[] names = EnumStringConverter.adaz(context.lzy[2], info.resolvedPath, true);

		this.loadContext.Bindings[names[0]] = "";
		XmlTokenReader file = StreamHelper.OpenEntry(this.package, names[0], true);
		if (file == null)
		{
			return;
		}

		TableReader decoder = new TableReader(context);
		decoder.ReadTable(file);
		file.Close();

		file = StreamHelper.OpenEntry(this.package, names[1], true);
		if (file != null)
		{
			this.loadContext.Bindings[names[1]] = "";
			Hashtable relations = ChartBindingResolver.bajw(file, this.loadContext, names[1]);
			file.Close();
			if (relations != null)
			{
				Hashtable tempTable = new Hashtable();
				foreach (FilePathInfo rs in relations.Values)
				{
					string path = rs.asvo;

					if (path == StringTable.xjd(-301089112) || path == StringTable.xjd(-301091448))
					{
						this.LoadImagePart(context, rs, decoder.GetCurrentTable());
						continue;
					}

					tempTable.Add(rs.rootPath, rs);
				}
				if (tempTable.Count > 0)
					decoder.GetCurrentTable().ciby = tempTable;
			}
		}
	}

	/// <summary>
	/// When LoadSettings exists, its filter is told about this sheet first and may exclude sheet
	/// data, in which case nothing else runs, control data included. A missing part raises an IO
	/// warning and sets IsReading. A CellsException becomes a warning built from it, any other
	/// exception is reported, and both set IsReading. RestoreColumnState runs in every case, and
	/// control data is still loaded after a caught exception.
	/// </summary>
	internal override void LoadSheetData(SheetContext3 context)
	{
		if (this.loadContext.LoadSettings != null)
		{
			this.loadContext.LoadSettings.LoadFilter.StartSheet(context.mac);
			this.loadContext.DataFilter = this.loadContext.LoadSettings.LoadFilter.LoadDataFilterOptions;
			if ((this.loadContext.DataFilter & LoadDataFilterOptions.SheetData) == 0)
			{
				return;
			}
		}

		if (context.lzy == null)
		{
			return;
		}

		// lzy[0] holds the sheet part path.
		string path = context.lzy[0];
		this.loadContext.Bindings[path] = "";
		SheetLoader3 parser = new SheetLoader3(loadContext, context);
		XmlTokenReader file = StreamHelper.OpenEntry(this.package, path, true);
		if (file == null)
		{
			this.workbook.Settings.WarningCallback.Warning(new WarningInfo(Aspose.Cells.ExceptionType.IO, StringTable.xjd(-301177290)));
			this.loadContext.IsReading = true;
			return;
		}

		try
		{
			// loader is the shared string reader from LoadVbaProject, when that step has run.
			parser.SetFormulaParser(loader);
			parser.ReadWorksheet(file);
			file.Close();
		}
		catch (CellsException e)
		{
			workbook.Settings.WarningCallback.Warning(WarningInfo.ciqd(e));
			loadContext.IsReading = true;
			file.Close();
		}
		catch (System.Exception e)
		{
			loadContext.IsReading = true;
			ExceptionFormatter.ReportException(e);
			file.Close();
		}
		finally
		{
			parser.RestoreColumnState();
		}
		this.LoadControlData(context);
	}

	/// <summary>
	/// Only ControlShapeInfo values whose ygi() holds get their bytes read, from the entry named by
	/// awbm; other values in mar are left untouched.
	/// </summary>
	private void LoadControlData(SheetContext3 context)
	{
		if (context.mar != null && context.mar.Count > 0)
		{
			foreach (object obj in context.mar.Values)
			{
				if (obj is ControlShapeInfo)
				{
					ControlShapeInfo shape = (ControlShapeInfo)obj;
					if (shape.ygi())
					{
						shape.ygg = PackageEntryHelper.ReadEntryBytesByName(this.package, shape.awbm, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns null when the entry is absent, otherwise the relationship table parsed from it.
	/// </summary>
	private Hashtable LoadRelationships(string path)
	{
		Hashtable relations = null;
		if (this.package.EntryExists(path, true) != -1)
		{
			XmlTokenReader file = StreamHelper.OpenEntry(this.package, path, true);
			relations = ChartBindingResolver.bajw(file, this.loadContext, path);
			file.Close();
		}
		return relations;
	}

	/// <summary>
	/// For every pivot cache builder in loadContext.Records, looks up its RangeName in the record
	/// map, marks the target loaded, reads its cache definition and then its records through
	/// LoadPivotCacheRecords. A RangeName absent from the map throws a CellsException of type
	/// InvalidData and stops the whole step; a null map ends the call before any cache is touched.
	/// </summary>
	internal override void LinkPivotTables()
	{
		XmlTokenReader file;
		Hashtable reMap = this.loadContext.GetRecordMap();
		if (reMap == null)
			return;

		int w = 0;
		string filePath;
		string[] paths;
		Hashtable hash;
		PivotCacheReader cdDecoder;
		ArrayList pivotCaches = this.loadContext.Records;

		for (w = 0; w < pivotCaches.Count; w++)
		{
			PivotCacheBuilder pinfo = (PivotCacheBuilder)pivotCaches[w];
			if (!reMap.ContainsKey(pinfo.RangeName))
			{
				throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301090752) + pinfo.RangeName + StringTable.xjd(-301090390));
			}
			FilePathInfo r = (FilePathInfo)reMap[pinfo.RangeName];
			r.isLoaded = true;

			// adaz returns the part path, its relationships path and a base path used later to
			// resolve the records part.
			paths = EnumStringConverter.adaz(bjvf, r.resolvedPath, true);
			hash = this.LoadRelationships(paths[1]);
			filePath = paths[0];
			this.loadContext.Bindings[filePath] = "";
			file = StreamHelper.OpenEntry(this.package, filePath, true);
			if (file == null)
			{
				// An absent cache part skips this cache, although it is already marked loaded and
				// recorded in Bindings.
				continue;
			}
			// Loading stops for every remaining cache once this workbook check returns true. The
			// cache part just opened is closed first.
			if (this.loadContext.SourceWorkbook.cisg.aocx())
			{
				file.Close();
				return;
			}
			cdDecoder = new PivotCacheReader(pinfo, hash, this.loadContext);
			cdDecoder.ReadCacheBody(file);
			file.Close();
			// ampf is passed on as the index and ampe as the relationship id of the records part.
			int count = cdDecoder.ampf;
			this.LoadPivotCacheRecords(pinfo.SourceCache, hash, cdDecoder.ampe, count, paths[2]);
		}
	}

	/// <summary>
	/// cgii is set to index before any check, so an early return still leaves it set. Without a
	/// relationship table or records id nothing more happens; an id absent from the table throws
	/// InvalidData, and a found id is removed from it. If cgjd(index) holds, the part is only
	/// recorded. Otherwise records are parsed when ParsingPivotCachedRecords is on, also keeping
	/// raw bytes when xys() holds, or else only the raw bytes are kept.
	/// </summary>
	private void LoadPivotCacheRecords(PivotCache cache, Hashtable hash, string recordsId, int index, string basePath)
	{
		cache.cgii = index;
		if (hash == null || string.IsNullOrEmpty(recordsId))
			return;
		if (!hash.ContainsKey(recordsId))
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301090314) + recordsId + StringTable.xjd(-301090350));
		}
		FilePathInfo info = (FilePathInfo)hash[recordsId];
		hash.Remove(recordsId);
		string filePath = EnumStringConverter.adaz(basePath, info.resolvedPath, true)[0];
		if (cache.cgjd(index))
		{
			this.loadContext.Bindings[filePath] = "";
			cache.cgii = index;
			return;
		}
		if (this.loadContext.LoadSettings.ParsingPivotCachedRecords)
		{
			PivotCacheLoader pDec = new PivotCacheLoader(cache, index);
			if (cache.xys())
			{
				cache.cgih = PackageEntryHelper.ReadEntryBytesByName(package, filePath, false);
			}
			XmlTokenReader file = StreamHelper.OpenEntry(this.package, filePath, true);
			if (file == null)
				return;
			this.loadContext.Bindings[filePath] = "";
			// The same workbook check as in LinkPivotTables stops parsing here, after the part was
			// opened and recorded.
			if (this.loadContext.SourceWorkbook.cisg.aocx())
			{
				file.Close();
				return;
			}

			pDec.ReadPivotRecords(file);
			file.Close();
		}
		else
		{
			this.loadContext.Bindings[filePath] = "";
			cache.cgih = PackageEntryHelper.ReadEntryBytesByName(package, filePath, false);
			cache.cgii = index;
		}
	}

	/// <summary>
	/// The sheet's pivot table collection is created first, so it exists even when the entry is
	/// absent; the workbook check returns before the path is recorded in Bindings.
	/// </summary>
	internal override void LoadPivotTable(SheetContext3 context, FilePathInfo info)
	{
		if (context.mac.cixz == null)
		{
			context.mac.cixz = new PivotTableCollection(context.mac);
		}

		string entry = StringTable.xjd(-301090556) + Path.GetFileName(info.resolvedPath);
		XmlTokenReader file = StreamHelper.OpenEntry(this.package, entry, true);
		if (file != null)
		{
			if (this.loadContext.SourceWorkbook.cisg.aocx())
			{
				file.Close();
				return;
			}
			this.loadContext.Bindings[entry] = "";
			PivotTableReader2 decoder = new PivotTableReader2(this.loadContext, context, info.resolvedPath);
			decoder.ReadPivotTable(file);
			file.Close();
		}
	}

	/// <summary>
	/// Resolves the connections part through ayz.Connections and reads it with ConnectionsReader;
	/// the path is recorded only after opening succeeds.
	/// </summary>
	internal override void LoadCustomXml()
	{
		string name = this.bjvh(ayz.Connections, StringTable.xjd(-301090804), true)[0];
		XmlTokenReader file = StreamHelper.OpenEntry(this.package, name, true);
		if (file == null)
		{
			return;
		}
		this.loadContext.Bindings[name] = "";

		ConnectionsReader connectionsReader = new ConnectionsReader(loadContext);
		connectionsReader.ReadConnections(file);
		file.Close();
	}

	/// <summary>
	/// Reads one timeline part per entry of context.mam, each named by a fixed prefix plus the
	/// short name from amca; absent parts are skipped without warning.
	/// </summary>
	internal override void LoadSlicers(SheetContext3 context)
	{
		if (context.mam == null || context.mam.Count == 0)
			return;
		int j;
		FilePathInfo info;
		XmlTokenReader file;
		ArrayList mTables2 = context.mam;
		int size = mTables2.Count;
		string path;

		for (j = 0; j < size; j++)
		{
			info = (FilePathInfo)mTables2[j];
			path = StringTable.xjd(-301089960) + ExtensionParser.amca(info.resolvedPath);
			file = StreamHelper.OpenEntry(package, path, true);
			if (file != null)
			{
				this.loadContext.Bindings[path] = "";
				TimelineReader decoder = new TimelineReader(loadContext, context, info.resolvedPath, info.fileName);
				decoder.ReadTimelines(file);
				file.Close();
			}
		}
	}

	/// <summary>
	/// Reads one part per entry of loadContext.Extensions with WorksheetReader3; the reader is
	/// built even for entries whose part turns out absent.
	/// </summary>
	internal override void LoadTableParts()
	{
		int j;
		FilePathInfo info;
		XmlTokenReader file;
		string path;
		if (this.loadContext.Extensions == null)
			return;

		ArrayList tables = this.loadContext.Extensions;

		int size = tables.Count;
		for (j = 0; j < size; j++)
		{
			info = (FilePathInfo)tables[j];
			string name = ExtensionParser.amca(info.resolvedPath);
			WorksheetReader3 decoder = new WorksheetReader3(loadContext, name, info.fileName);
			path = StringTable.xjd(-301090604) + name;
			file = StreamHelper.OpenEntry(this.package, path, true);
			if (file != null)
			{
				this.loadContext.Bindings[path] = "";
				decoder.ReadSheet(file);
				file.Close();
			}
		}
	}

	/// <summary>
	/// Same pattern over loadContext.Sheets with SlicerCacheParser; a null list ends the call.
	/// </summary>
	internal override void LoadPivotCaches()
	{
		int j;
		FilePathInfo info;
		XmlTokenReader file;
		string path;
		if (loadContext.Sheets == null)
			return;

		ArrayList tables = loadContext.Sheets;

		int size = tables.Count;
		for (j = 0; j < size; j++)
		{
			info = (FilePathInfo)tables[j];
			string name = ExtensionParser.amca(info.resolvedPath);
			SlicerCacheParser decoder = new SlicerCacheParser(loadContext, name, info.fileName);
			path = StringTable.xjd(-301089270) + name;
			file = StreamHelper.OpenEntry(this.package, path, true);
			if (file != null)
			{
				this.loadContext.Bindings[path] = "";
				decoder.Load(file);
				file.Close();
			}
		}
	}

	/// <summary>
	/// Reads one part per entry of context.mal with SlicerParser; a null or empty list returns at
	/// once.
	/// </summary>
	internal override void LoadFormControls(SheetContext3 context)
	{
		int j;
		FilePathInfo info;
		XmlTokenReader file;
		string path;
		if (context.mal == null || context.mal.Count == 0)
			return;

		ArrayList tables = context.mal;

		for (j = 0; j < tables.Count; j++)
		{
			info = (FilePathInfo)tables[j];
			path = StringTable.xjd(-301090538) + ExtensionParser.amca(info.resolvedPath);
			file = StreamHelper.OpenEntry(this.package, path, true);
			if (file != null)
			{
				this.loadContext.Bindings[path] = "";
				SlicerParser decoder = new SlicerParser(loadContext, context, info.resolvedPath, info.fileName);
				decoder.ReadSlicers(file);
				file.Close();
			}
		}
	}

	/// <summary>
	/// Reads comments with CommentsReader from the first adaz result; the path is recorded before
	/// opening, so even an absent part is recorded.
	/// </summary>
	internal override void LoadSheetRelation(SheetContext3 context, FilePathInfo info)
	{
		string path = EnumStringConverter.adaz(context.lzy[2], info.resolvedPath, false)[0];

		if (path != null)
		{
			this.loadContext.Bindings[path] = "";
			XmlTokenReader file = StreamHelper.OpenEntry(this.package, path, true);
			if (file == null)
			{
				return;
			}
			CommentsReader decoder = new CommentsReader(loadContext, context);
			decoder.ReadCommentsRoot(file);
			file.Close();
		}
	}

	/// <summary>
	/// An absent chart sheet part raises an IO warning and retypes the sheet as an ordinary
	/// worksheet; the path was already recorded in Bindings.
	/// </summary>
	internal override void LoadChartSheet(SheetContext3 context)
	{
		string path = context.lzy[0];
		ChartSheetReader decoder = new ChartSheetReader(loadContext, context);
		this.loadContext.Bindings[path] = "";

		XmlTokenReader file = StreamHelper.OpenEntry(this.package, path, true);
		if (file == null)
		{
			WarningInfo warning = new WarningInfo(ExceptionType.IO, StringTable.xjd(-301338872));
			workbook.Settings.WarningCallback.Warning(warning);
			context.mac.Type = SheetType.Worksheet;
			return;
		}

		decoder.ReadChartSheet(file);
		file.Close();
	}

	/// <summary>
	/// Treats the stream as a zip package holding a workbook and loads a chart part from it into
	/// the given chart. It returns false when the package names no office document, when the fixed
	/// root relationships entry is absent, or when no relationship's resolved path ends with the
	/// document's short name. Otherwise it calls cbwi on the chart, loads the matched part through
	/// a DrawingLoader bound to the chart's worksheet and returns true. The temporary load context
	/// is disposed in every case.
	/// </summary>
	internal static bool TryLoadChartWorkbook(Stream file, Aspose.Cells.Charts.Chart chart)
	{
		ZipArchive container;
		WorkbookLoadContext context;
		Hashtable hash;
		XmlTokenReader localFile;
		Workbook workbook = chart.cbwl().cjet();
		Worksheet sheet = chart.Worksheet;
		container = ZipArchive.Open(file);
		int nSeries = chart.NSeries;
		string entryName = LinkReader.GetOfficeDocumentId(container);
		if (string.IsNullOrEmpty(entryName)) return false;
		string entryShortName = ExtensionParser.amca(entryName);
		context = new WorkbookLoadContext(workbook);
		try
		{
			string relsPath = StringTable.xjd(-301380852);
			hash = null;
			localFile = StreamHelper.OpenEntry(container, relsPath, true);
			if (localFile != null)
			{
				hash = ChartBindingResolver.bajv(localFile, context, workbook, container, string.Empty, relsPath);
				localFile.Close();
			}
			else
			{
				return false;
			}

			string sourcePath = null;
			string sourceType = null;
			// The first relationship whose resolved path ends with the short name wins; its
			// relationship type goes along to LoadChartPart.
			foreach (FilePathInfo relationShip in hash.Values)
			{
				if (relationShip.resolvedPath.EndsWith(entryShortName))
				{
					sourcePath = relationShip.resolvedPath;
					sourceType = relationShip.asvo;
					break;
				}
			}
			if (sourcePath == null)
			{
				return false;
			}

			chart.cbwi();
			DrawingLoader drawingLoader = new DrawingLoader(new SheetContext3(context, sheet), null, hash, container, string.Empty, null);
			drawingLoader.LoadChartPart(chart, null, sourcePath, sourceType);

			return true;
		}
		finally
		{
			((IDisposable)context).Dispose();
		}
	}

	/// <summary>
	/// Rebuilds a SmartArt shape from its drawing part. The package is the workbook's loaded
	/// archive when available, otherwise a new archive over the bytes from shape.cejb().rue(),
	/// which marks the load as local and changes the relationships suffix. Null bytes or an absent
	/// ceoi[4] entry return null. The new group shape is built into a throwaway ShapeCollection,
	/// takes cehj from the original and is returned; the temporary load context is disposed in
	/// every case.
	/// </summary>
	internal static Shape CopySmartArtShape(Shape shape, bool isTheme)
	{
		ZipArchive basePackage = null;
		XmlTokenReader file;
		Workbook workBook;
		string remotePath;
		Worksheet sheet;
		bool isLocal = false;
		workBook = shape.ceja().cjet();

		if (workBook.ciru != null && workBook.ciru.bcjn != null)
		{
			basePackage = workBook.ciru.bcjn.bgjz;
		}
		else
		{
			byte[] bytes = shape.cejb().rue();
			if (bytes == null)
			{
				return null;
			}

			basePackage = ZipArchive.Open(new MemoryStream(bytes));
			isLocal = true;
		}

		remotePath = ((SmartArtShape)(object)shape).ceoi[4];
		// Backslashes become forward slashes because zip entry names use '/'.
		string path = ExtensionParser.amcc(remotePath).Replace('\\', '/');

		file = null;
		string entryName = path + StringTable.xjd(-301431851) + ExtensionParser.amca(remotePath) + (isLocal ? StringTable.xjd(-301177326) : StringTable.xjd(-301383580));
		if (basePackage.EntryExists(remotePath, false) == -1)
		{
			return null;
		}

		Hashtable hash = null;
		file = StreamHelper.OpenEntry(basePackage, entryName, true);
		// A local package gets a second try at the relationships entry with one more fixed suffix
		// appended.
		if (file == null && isLocal)
			file = StreamHelper.OpenEntry(basePackage, entryName + StringTable.xjd(-301457276), true);
		if (file != null)
		{
			hash = ChartBindingResolver.bajv(file, (WorkbookLoadContext)null, workBook, basePackage, path + StringTable.xjd(-301357307), entryName);
			file.Close();
		}

		sheet = shape.Worksheet;

		WorkbookLoadContext loadContext = new WorkbookLoadContext(workBook);
		try
		{
			SheetContext3 context = new SheetContext3(loadContext, sheet);
			// ShapeTemplateLoader.Load runs before the part is reopened and passed with the
			// relationship table to DrawingLoader.
			ShapeTemplateLoader pptxLikeDecoder = new ShapeTemplateLoader(workBook, basePackage, remotePath, isLocal);
			pptxLikeDecoder.Load();
			file = StreamHelper.OpenEntry(basePackage, remotePath, true);
			DrawingLoader info = new DrawingLoader(context, null, hash, basePackage, remotePath, file);
			ShapeCollection fakeShapes = new ShapeCollection(sheet.cixw, sheet, new CellWriter(sheet.cixw, default(an)), sheet, -1);
			info.alth = fakeShapes;
			Shape fakeShape = info.CreateGroup(shape, pptxLikeDecoder);
			fakeShape.cehj = shape.cehj;
			file.Close();
			return fakeShape;
		}
		finally
		{
			((IDisposable)loadContext).Dispose();
		}
	}
}
