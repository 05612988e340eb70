/*
 * Loads the parts of an XLSX zip package into a workbook model: the workbook part, styles, shared
 * strings, metadata, volatile dependencies, worksheets and chart sheets, tables and query tables,
 * comments, pivot caches and tables, connections, timelines, slicers, external links and revision
 * logs. Most instance methods follow one pattern: resolve a part name, record it in
 * _impData.ProcessedEntries, open an XmlTextReader on the entry in _zFile, hand it to a dedicated
 * Imp* parser, then close it. The instance methods share the import state _impData, the zip
 * _zFile, the workbook and the shared-string reader _impSST. ReadWorksheetData passes whatever
 * _impSST holds to each sheet parser, so shared strings must already be loaded for cell text to
 * resolve. The static helpers ReadRevisions, ReadCrtx and ReadDgmDrawings work on a zip passed in
 * or opened themselves, not on the reader's own state.
 */
using System;
using System.IO;
using System.Collections;
using Aspose.Cells.Xml;
using Aspose.Cells.Revisions;
using Aspose.Cells.DigitalSignatures;
using Aspose.Cells.Zip;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// Concrete 2007-format reader whose per-part read methods are overrides of Abstract07Reader
	/// and are driven from outside this class.
	/// </summary>
	internal class XlsxReader : Abstract07Reader
	{
		/// <summary>
		/// Close()
		/// </summary>
		public void Close()
		{
			// Close only forwards to Dispose, so a closed reader has already dropped its import
			// data, shared strings, workbook and zip references.
			Dispose();
		}
		#region IDisposable Members

		/// <summary>
		/// Disposes the import data if present and then nulls every reference; a second call finds
		/// _impData null and only clears the fields again.
		/// </summary>
		public override void Dispose()
		{
			if (_impData != null)
			{
				_impData.Dispose();
			}

			_impData = null;
			_impSST = null;
			_workbook = null;
			_zFile = null;
			GC.SuppressFinalize(this);
		}

		#endregion

		#region constructor

		internal XlsxReader(Workbook workbook, LoadOptions loadOptions)
			: base(workbook, loadOptions)
		{
		}

		#endregion

		#region member methods
		internal override void ReadDigitally()
		{
			if (_workbook.IsDigitallySigned)
			{
				_workbook.DigitalSignatureValidater = new OOXMLSignatureValidate(_zFile);
			}
		}

		internal override void ParseName()
		{
			if (_workbook.Worksheets.m_Names.Count > 0)
			{
				if (_impData.formulaParser != null)
				{
					_impData.formulaParser.ResetForName();
				}
				NameCollection ls = _workbook.Worksheets.m_Names;

				int len = ls.Count;
				// Walks the names from the last index to the first, turning each RefersTo text
				// into a binary formula.
				for (int block = len - 1; block > -1; block--)
				{
					Name nameToParse = ls[block];
					// Skips names with no formula text and names already holding a binary formula,
					// so running this again leaves parsed names unchanged.
					if (nameToParse.m_RefersTo == null || nameToParse.Props.BinaryFormula != null)
					{
						continue;
					}
					// The formula parser is created lazily, only once a name actually needs
					// parsing, and is then prepared for name parsing like the existing-parser
					// branch above.
					if (_impData.formulaParser == null)
					{
						_impData.InitFormulaParser();
						_impData.formulaParser.ResetForName();

					}
					// SheetIndex is one-based for sheet-scoped names and 0 for workbook scope;
					// e.g. SheetIndex 2 resolves references against Worksheets[1], while 0 clears
					// the parser's sheet context.
					if (nameToParse.SheetIndex > 0)
					{
						_impData.formulaParser.ResetSheet(_workbook.Worksheets[nameToParse.SheetIndex - 1]);
					}
					else
					{
						_impData.formulaParser.ClearSheet();
					}
					// The owner must be set before Parse so the formula is bound to this name's
					// properties.
					_impData.formulaParser.Owner = nameToParse.Props;
					nameToParse.Props.BinaryFormula = _impData.formulaParser.Parse(nameToParse.m_RefersTo);
				}
			}
		}

		internal override void ProcessListObject()
		{
			foreach (Worksheet ws in _workbook.Worksheets)
			{
				if (!ws.HasListObject)
				{
					continue;
				}
				// The parser is only re-targeted at this sheet and switched to list-column mode
				// when one already exists; otherwise the list objects get _impData with a null
				// parser.
				if (_impData.formulaParser != null)
				{

					_impData.formulaParser.ResetSheet(ws);
					_impData.formulaParser.ResetForListColumn();
				}
				ws.m_ListObjects.DoAfteReadingXlsx(_impData);

			}
		}


		internal override void ReadWorkbook()
		{
			string fn = _impData.FnWorkbook;

			// The workbook part is marked processed before it is opened, so it counts as handled
			// even when the reader cannot be created.
			_impData.ProcessedEntries[fn] = "";

			ImpWorkbook iwb = new ImpWorkbook(_impData);


			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			if (xr == null)
			{
				return;
			}
			// Reads the workbook part with the flag set to true; ReadWorkbookExternalLinkInfo
			// reads the same part again but only for external link information.
			iwb.Read(xr, true);

			xr.Close();
		}

		internal override void ReadWorkbookExternalLinkInfo()
		{
			string fn = _impData.FnWorkbook;
			// Re-reads the workbook part without marking it processed; ReadWorkbook already
			// records that entry.
			ImpWorkbook iwb = new ImpWorkbook(_impData);


			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			if (xr == null)
			{
				return;
			}
			iwb.ReadExternalLinkInfo(xr);

			xr.Close();
		}

		internal override void ReadExternalLinks()
		{
			ArrayList list = _impData.ExternalRefList;
			// Nothing to do when the workbook declared no external references.
			if (list.Count == 0) return;

			for (int i = 0; i < list.Count; i++)
			{
				try
				{
					DataKeepRelInfo ei = (DataKeepRelInfo)list[i];

					// Absolute targets are made relative to xl/:
					// "/xl/externalLinks/externalLink1.xml" becomes
					// "externalLinks/externalLink1.xml", and the stored entry name itself is
					// overwritten.
					if (ei.ImpEntryName.StartsWith("/xl/"))
					{
						ei.ImpEntryName = ei.ImpEntryName.Substring(4);
					}
					// For that example the link part is "xl/externalLinks/externalLink1.xml".
					string elPathName = "xl/" + ei.ImpEntryName;

					// And its relationships part is
					// "xl/externalLinks/_rels/externalLink1.xml.rels"; when absent, relMap stays
					// null and the link is read without it.
					string relPath = "xl/" + Path.GetDirectoryName(ei.ImpEntryName) + "/_rels/" + Path.GetFileName(ei.ImpEntryName) + ".rels";
					Hashtable relMap = null;
					if (_zFile.FindEntry(relPath, true) != -1)
					{
						_impData.ProcessedEntries[relPath] = "";
						XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, relPath);

						relMap = ImpRelationships.Read(xr, _impData, relPath);

						xr.Close();
					}


					// The link part is marked processed even if it turns out to be missing, in
					// which case the loop moves on to the next link.
					_impData.ProcessedEntries[elPathName] = "";
					XmlTextReader r = PalXmlStreamUtil.CreateXmlReader(_zFile, elPathName);
					if (r == null)
					{
						continue;
					}
					ImpExternalLink external = new ImpExternalLink(_impData, relMap);

					external.Read(r);

					r.Close();
				}
				catch (Exception e)
				{
					WarningInfo w = new WarningInfo(ExceptionType.IO, e.Message);
					_workbook.Settings.WarningCallback.Warning(w);
				}

			}
		}

		/// <summary>
		/// Reads revision data in a fixed order: headers, then user names, then the header part's
		/// relationships, then one log part per header.
		/// </summary>
		internal static void ReadRevisions(Workbook _workbook, ZipFile _zFile, DataKeepRevision keptRevision)
		{
			XmlTextReader xr = null;
			string partName = keptRevision.RevisionHeaderPartName;
			string userNamesPartName = keptRevision.RevisionUserPartName;
			// Without a header part name there is no revision data to read at all.
			if (partName == null)
			{
				return;
			}
			RevisionLogCollection revisions = _workbook.Worksheets._RevisionLogs;
			int index;
			if (_zFile.FindEntry(partName, false) != -1)
			{
				xr = PalXmlStreamUtil.CreateXmlReader(_zFile, partName);
				ImpRevisionHeaders headers = new ImpRevisionHeaders(revisions);
				headers.Read(xr);
				xr.Close();
			}
			if (_zFile.FindEntry(userNamesPartName, false) != -1)
			{
				xr = PalXmlStreamUtil.CreateXmlReader(_zFile, userNamesPartName);
				ImpRevisionUserNames names = new ImpRevisionUserNames(revisions);
				names.Read(xr);
				xr.Close();
			}
			Hashtable ht = null;

			// The relationships of the header part are looked up under xl/revisions/_rels by the
			// header part's file name.
			string logRelPath = "xl/revisions/_rels/" + Path.GetFileName(partName) + ".rels";
			if (_zFile.FindEntry(logRelPath, false) != -1)
			{
				xr = PalXmlStreamUtil.CreateXmlReader(_zFile, logRelPath);
				ht = ImpRelationships.Read(xr, null, logRelPath);
				xr.Close();
			}


			ImpRevisionLogs logs = new ImpRevisionLogs(_workbook, keptRevision);
			for (index = 0; index < revisions.Count; index++)
			{
				RevisionLog log = revisions[index];
				// A log is read only when its header carries a relationship id and the
				// relationships part was found; otherwise that log keeps only its header data.
				if (!string.IsNullOrEmpty(log._Header.RId) && ht != null)
				{
					DataRelationship rel = (DataRelationship)ht[log._Header.RId];
					// The relationship target is taken as relative to xl/revisions/; a missing log
					// part skips just that log.
					xr = PalXmlStreamUtil.CreateXmlReader(_zFile, "xl/revisions/" + rel.Target);
					if (xr == null)
					{
						continue;
					}
					logs.Read(xr, log);

					xr.Close();
				}
			}
			if (logs._formulaUnParsed)// corrupted revision, reset to false, parse the formula on user accepting or on export
			{
				revisions.FormulaParsed = false;
			}
		}
		internal override void ReadStyles()
		{
			// The first element of the returned name array is the styles part path.
			string[] xlEntryName = GetBookXlEntryName(EntryRelType.Styles, "styles.xml", true);
			string fn = xlEntryName[0];

			_impData.ProcessedEntries[fn] = "";
			ImpStyles ise = new ImpStyles(_impData);

			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			if (xr == null)
			{
				return;
			}
			// Two passes over the same part: the colour palette is read first, then a fresh reader
			// is opened for the full read, because the first reader has already been consumed.
			ise.ReadColorPalette(xr);
			xr.Close();
			xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			ise.Read(xr);

			xr.Close();
		}

		internal override void ReadMetadata()
		{
			//First, test the /xl/metadata.xml, if not existed, return immediately
			string[] entry = GetBookXlEntryName(EntryRelType.Metadata, "metadata.xml", false);

			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, entry[0]);
			if (xr == null)
			{
				return;
			}
			// Unlike styles, the metadata part is marked processed only after its reader could be
			// opened.
			_impData.ProcessedEntries[entry[0]] = "";
			ImpMetadata metadata = new ImpMetadata(_impData);
			metadata.Read(xr);
			xr.Close();

		}

		internal override void ReadVolatileDependencies()
		{
			//First, test the /xl/volatileDependencies.xml, if not existed, return immediately
			string[] entry = GetBookXlEntryName(EntryRelType.VolatileDependencies, "volatileDependencies.xml", false);

			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, entry[0]);
			if (xr == null)
			{
				return;
			}
			xr.MoveToContent();
			// Expected layout is volTypes > volType > main > tp > tr; a missing or empty root ends
			// the read with nothing changed.
			if ((xr.NodeType != XmlNodeType.Element || xr.LocalName != "volTypes") || xr.IsEmptyElement)
			{
				// it's wrong, no content
				xr.Close();
				return;
			}
			// Caches the Cells of each worksheet by tab id so the worksheets are scanned once per
			// distinct tab id.
			Hashtable hashtableIndex2Cells = new Hashtable(_impData.Workbook.Worksheets.Count);
			try
			{
				// Each nested level loops until its end tag; the Read after each inner loop
				// consumes that end tag, and unexpected or empty elements are skipped whole.
				xr.Read();
				while (xr.NodeType != XmlNodeType.EndElement)// volTypeList
				{
					xr.MoveToContent();
					if ((xr.NodeType != XmlNodeType.Element || xr.LocalName != "volType") || xr.IsEmptyElement)
					{
						// it's wrong, no content
						xr.Skip();
						continue;
					}
					xr.Read();
					while (xr.NodeType != XmlNodeType.EndElement)
					{
						xr.MoveToContent();
						if ((xr.NodeType != XmlNodeType.Element || xr.LocalName != "main") || xr.IsEmptyElement)
						{
							// it's wrong, no content
							xr.Skip();
							continue;
						}
						xr.Read();
						while (xr.NodeType != XmlNodeType.EndElement)
						{
							xr.MoveToContent();
							if ((xr.NodeType != XmlNodeType.Element || xr.LocalName != "tp") || xr.IsEmptyElement)
							{
								// it's wrong, no content
								xr.Skip();
								continue;
							}
							xr.Read();
							while (xr.NodeType != XmlNodeType.EndElement)// tr
							{
								xr.MoveToContent();
								// Only tr elements with attributes matter: r holds a cell
								// reference and s the worksheet tab id.
								if (xr.NodeType == XmlNodeType.Element && xr.LocalName == "tr" && xr.HasAttributes == true)
								{
									int[] cellPos = null;
									int tabid = -1;
									while (xr.MoveToNextAttribute())
									{
										NodeData nd = xr.NodeValue;
										// Attributes are told apart by the first character of
										// their local name only.
										char nn = xr.LocalName[0];
										if (nn == 'r')
										{
											// Converts a reference such as "B3" into row and
											// column indices; a bad reference sets tabid to -1 so
											// the entry is ignored.
											cellPos = CellsHelper.InnerCellNameToIndex(nd._value, nd._index, nd.EndIndex);
											if (cellPos == null || cellPos[0] < 0 || cellPos[1] < 0)
											{
												tabid = -1;
												break;// invalid cell reference, skip it
											}
										}
										else if (nn == 's')
										{
											tabid = xr.GetIntValue(-1);
											if (cellPos != null)
											{
												// Stops scanning once both values are known; if s
												// came first, the loop keeps going until r is seen.
												break;// we got both, break the while loop
											}
										}
									}
									// Example: tr r="A1" s="3" gives cell (0, 0) on the worksheet
									// whose TabId is 3, whose A1 formula is then flagged as a
									// volatile dependency.
									if (tabid > -1 && cellPos != null)
									{
										object obj = hashtableIndex2Cells[tabid];
										if (obj == null)
										{
											foreach (Worksheet ws in _impData.Workbook.Worksheets)
											{
												if (ws.TabId == tabid)
												{
													obj = ws.Cells;
													break;
												}
											}
											// An unknown tab id marks the dependencies to be
											// cleared and abandons the rest of the part.
											if (obj == null)
											{
												// we have no cell, skip it
												_impData.Workbook.m_settings.InnerFormulaSettings.ClearVolatileDependencies = true;
												xr.Close();
												return;
											}
											hashtableIndex2Cells.Add(tabid, obj);
										}
										Cells cells = (Cells)obj;
										// The cell is looked up with the Ignore modification type,
										// so the lookup is not recorded as a change to the cells.
										CellData cd = cells.Rows.CellsAccessor.ToCellData(cellPos[0], new CellData(cellPos[1]), (int)CellsModifiedTypes.Ignore);
										// Only formula cells can carry the flag; any other cell
										// likewise requests clearing and stops the read.
										if (cd != null && cd.RawType == RawCellValueType.Formula)
										{
											((FormulaModel.FormulaCell)cd.Value).IsVolatileDependency = true;
										}
										else
										{
											// it's wrong, we have no entry in volatile dependency list of a cell
											_impData.Workbook.m_settings.InnerFormulaSettings.ClearVolatileDependencies = true;
											xr.Close();
											return;
										}
									}
								}
								// Skip moves past the current tr or any other node at this level.
								xr.Skip();
							}
							xr.Read();
						}
						xr.Read();
					}
					xr.Read();
				}
			}
			catch (Exception e)
			{
				if (Internal.Porting.PalDebugUtil.DebugEnabled())
				{
					Internal.Porting.PalDebugUtil.Debug(e);
				}
			}
			xr.Close();

		}

		internal override void ReadShareStringTable()
		{
			string[] xlEntryName = GetBookXlEntryName(EntryRelType.SharedStrings, "sharedStrings.xml", true);
			string fn = xlEntryName[0];

			_impData.ProcessedEntries[fn] = "";

			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			if (xr == null)
			{
				return;
			}
			// On a parse failure the reader is closed, an IO warning is raised and the import is
			// marked corrupted, while _impSST keeps the instance created before the failure.
			try
			{
				_impSST = new ImpSharedStrings(_impData);
				_impSST.Read(xr);

				xr.Close();
			}
			catch (Exception)
			{
				xr.Close();
				WarningInfo w = new WarningInfo(ExceptionType.IO, "File is corrupted");
				_workbook.Settings.WarningCallback.Warning(w);
				_impData._isCorruptedFile = true;
			}
		}

		internal override void ReadTableSingleCells(DataImpWorksheet sheetInfo, DataRelationship rel)
		{
			// The relationship target is resolved against the sheet's base path held in
			// Entries[2].
			string[] xlEntryName = OpenXMLUtil.GetXlEntryName(sheetInfo.Entries[2], rel.Target, false);
			string fn = xlEntryName[0];

			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			if (xr == null)
			{
				return;
			}
			_impData.ProcessedEntries[fn] = "";

			ImpTableSingleCells temp = new ImpTableSingleCells(sheetInfo);
			temp.Read(xr);
			xr.Close();
		}
		/// <summary>
		/// QueryTable: Depend on Table
		/// </summary>
		/// <param name="sheetInfo"></param>
		/// <param name="relInfo"></param>
		/// <param name="parent"></param>

		internal override void ReadQueryTable(DataImpWorksheet sheetInfo, DataRelationship relInfo, object parent)
		{
			// Only the file name of the target is kept, and the part is always looked up under
			// xl/queryTables/.
			string fn = "xl/queryTables/" + Path.GetFileName(relInfo.Target);
			if (_zFile.FindEntry(fn, true) == -1)
			{
				return;
			}

			_impData.ProcessedEntries[fn] = "";

			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			// parent is the table that owns this query table, as passed from ReadTable.
			ImpQueryTable ip = new ImpQueryTable(sheetInfo, parent, fn);
			ip.Read(xr);

			xr.Close();
		}

		internal override void ReadTable(DataImpWorksheet sheetInfo, DataRelationship rel)
		{
			// Element 0 is the table part and element 1 its relationships part.
			string[] xlEntryName = OpenXMLUtil.GetXlEntryName(sheetInfo.Entries[2], rel.Target, true);
			string fn = xlEntryName[0];
			_impData.ProcessedEntries[fn] = "";

			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			if (xr == null)
			{
				return;
			}
			ImpTable impTable = new ImpTable(sheetInfo);
			impTable.Read(xr);
			xr.Close();

			//then load the rel in its _rels
			string fnRel = xlEntryName[1];
			xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fnRel);

			if (xr != null)
			{
				_impData.ProcessedEntries[fnRel] = "";
				Hashtable ht = ImpRelationships.Read(xr, _impData, fnRel);
				xr.Close();

				//if rel contain the query table rel, parse it!
				if (ht != null)
				{
					Hashtable ht2 = new Hashtable();
					IEnumerator ew = ht.Values.GetEnumerator();
					while (ew.MoveNext())
					{
						DataRelationship ship = (DataRelationship)ew.Current;



						// Query table relationships, in both transitional and strict namespaces,
						// are parsed right away against the table just read.
						switch (ship.Type)
						{
							case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/queryTable":
							case "http://purl.oclc.org/ooxml/officeDocument/relationships/queryTable":
								ReadQueryTable(sheetInfo, ship, impTable.Table);
								break;
							default:
								// Every other relationship is kept by id so it can stay attached
								// to the table.
								ht2.Add(ship.Id, ship);
								break;
						}
					}
					if (ht2.Count > 0)
					{
						// KeepedRels is set only when at least one relationship was kept.
						impTable.Table.KeepedRels = ht2;
					}
				}
			}

		}

		#region Sheet Things
		internal override void ReadWorksheetData(DataImpWorksheet sheetInfo)
		{
			if (_impData._loadOptions != null)
			{
				// Each sheet starts a new filter pass; if the SheetData option is cleared the
				// sheet's data is not read and AfterReadingSheet is not run either.
				_impData._loadOptions.LoadFilter.StartSheet(sheetInfo.Worksheet);
				_impData.loadFilters = _impData._loadOptions.LoadFilter.LoadDataFilterOptions;
				if ((_impData.loadFilters & LoadDataFilterOptions.SheetData) == 0)
				{
					return;
				}
			}

			if (sheetInfo.Entries == null)
			{
				return;
			}

			//first, read the worksheet xml, return if no have
			string fn = sheetInfo.Entries[0];

			// Entries[0] is the worksheet part itself.
			_impData.ProcessedEntries[fn] = "";

			ImpWorksheet iws = new ImpWorksheet(_impData, sheetInfo);
			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			if (xr == null)
			{
				// A missing worksheet part is reported and marks the whole import as corrupted.
				_workbook.Settings.WarningCallback.Warning(new WarningInfo(ExceptionType.IO, "The file is corrupted"));
				_impData._isCorruptedFile = true;
				return;
			}
			try
			{
				// The shared-string reader must be set before Read so cell values can refer to
				// shared strings.
				iws.ImpSSTRef = _impSST;
				iws.Read(xr);
				xr.Close();
			}
			catch (CellsException e)
			{
				// A CellsException becomes a warning, while any other exception is only
				// debug-logged; both mark the import corrupted and still fall through to
				// AfterReadingSheet.
				_workbook.Settings.WarningCallback.Warning(WarningInfo.CellsExceptionToWarning(e));
				_impData._isCorruptedFile = true;
				xr.Close();
			}
			catch (Exception e)
			{
				_impData._isCorruptedFile = true;
				Internal.Porting.PalDebugUtil.Debug(e);
				xr.Close();
			}

			AfterReadingSheet(sheetInfo);
		}

		private void AfterReadingSheet(DataImpWorksheet sheetInfo)
		{
			// read else sheet data when we need them here!
			// need the binary data, so here we read all.
			if (sheetInfo.ImpObjects != null && sheetInfo.ImpObjects.Count > 0)
			{
				// Only forms controls have the raw bytes of their own zip entry loaded here; other
				// imported objects are left as they are.
				foreach (object o in sheetInfo.ImpObjects.Values)
				{
					if (o is DataKeepControl)
					{
						DataKeepControl dkc = (DataKeepControl)o;
						if (dkc.IsFormsControl)
						{
							dkc.FormsData = ZipHelper.ReadEntryToArray(_zFile, dkc.ImpEntryName, true);
						}
					}
				}
			}
		}

		#endregion
		#region pivot table
		/// <summary>
		/// Read the relationships of a pivot cache
		/// </summary>
		/// <returns>Relationship Map</returns>
		private Hashtable ReadRels(string fnPivotCacheRels)
		{
			// Returns null when the relationships part does not exist.
			Hashtable relMap = null;
			if (_zFile.FindEntry(fnPivotCacheRels, true) != -1)
			{
				XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fnPivotCacheRels);

				relMap = ImpRelationships.Read(xr, _impData, fnPivotCacheRels);
				xr.Close();
			}

			return relMap;
		}

		internal override void ReadPivotCaches()
		{
			Hashtable shipTable = _impData.BookRelsMap;
			if (shipTable == null)
			{
				return;
			}
			ArrayList pivotCaches = _impData._pivotCacheList;
			for (int i = 0; i < pivotCaches.Count; i++)
			{
				DataPivotCache pc = (DataPivotCache)pivotCaches[i];

				// A cache whose relationship id is missing from the workbook relationships aborts
				// the whole load with InvalidData.
				if (!shipTable.ContainsKey(pc.DefRelIdInWorkbook))
				{
					throw new CellsException(ExceptionType.InvalidData, "pivotCache rid " + pc.DefRelIdInWorkbook + " not found in workbook rels file");
				}
				else
				{
					DataRelationship relInfo = (DataRelationship)shipTable[pc.DefRelIdInWorkbook];
					// Marks the workbook relationship as consumed by this reader.
					relInfo.IsRead = true;
					// Element 0 is the cache definition, element 1 its relationships part and
					// element 2 the base path used to resolve the records part.
					string[] xlEntryName = OpenXMLUtil.GetXlEntryName(baseBookPath, relInfo.Target, true);

					string fnPivotCacheRels = xlEntryName[1];
					Hashtable relMap = ReadRels(fnPivotCacheRels);

					string fnPivotCacheDef = xlEntryName[0];
					_impData.ProcessedEntries[fnPivotCacheDef] = "";

					XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fnPivotCacheDef);
					if (xr == null)
					{
						continue;
					}
					// An interrupt request stops processing of all remaining caches.
					if (_impData.Workbook.m_InterruptMonitor.CheckInterrupt())
					{
						return;
					}
					ImpPivotCacheDefinition ipd = new ImpPivotCacheDefinition(pc, relMap, _impData);
					ipd.Read(xr);
					xr.Close();
					int recordCount = ipd.RecordCount;

					// The record count read from the definition is passed on so the records reader
					// and the cache agree on it.
					ReadPivotCacheRecords(pc._cache, relMap, ipd.rId, recordCount, xlEntryName[2]);
				}
			}
		}

		private void ReadPivotCacheRecords(Aspose.Cells.Pivot.PivotCache cache, Hashtable relMap, string id, int recordCount, string basePath)
		{
			// The kept record count is stored before any early return, so it is set even when no
			// records part is linked.
			cache._KeptRecordsCount = recordCount;
			if (relMap == null || string.IsNullOrEmpty(id))
			{
				return;
			}
			if (!relMap.ContainsKey(id))
			{
				throw new CellsException(ExceptionType.InvalidData, "pivotCacheRecord rid " + id + " not found in pivotCache rels file");
			}
			DataRelationship relInfo = (DataRelationship)relMap[id];
			// The records relationship is removed from the same map object the definition reader
			// received.
			relMap.Remove(id);
			string[] xlEntryName = OpenXMLUtil.GetXlEntryName(basePath, relInfo.Target, true);

			string fnPivotCacheRecord = xlEntryName[0];

			// When cached records are parsed, unsupported caches also keep the raw bytes of the
			// records part.
			if (_impData._loadOptions.ParsingPivotCachedRecords)
			{
				ImpPivotCacheRecords ipr = new ImpPivotCacheRecords(cache, recordCount);
				if (cache.IsNotSupported)
				{
					cache._CachedPivotRecordsData = ZipHelper.ReadEntryToArray(_zFile, fnPivotCacheRecord, false);

				}
				XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fnPivotCacheRecord);
				if (xr == null)
				{
					return;
				}
				_impData.ProcessedEntries[fnPivotCacheRecord] = "";
				if (_impData.Workbook.m_InterruptMonitor.CheckInterrupt())
				{
					xr.Close();
					return;
				}
				ipr.Read(xr);
				xr.Close();
			}
			else
			{

				// Without parsing, only the raw bytes of the records part and the record count are
				// stored on the cache.
				cache._CachedPivotRecordsData = ZipHelper.ReadEntryToArray(_zFile, fnPivotCacheRecord, false);
				cache._KeptRecordsCount = recordCount;
			}
		}

		internal override void ReadPivotTable(DataImpWorksheet sheetInfo, DataRelationship rel)
		{
			// The pivot table collection is created even when the pivot table part turns out to be
			// missing.
			if (sheetInfo.Worksheet.m_PivotTables == null)
			{
				sheetInfo.Worksheet.m_PivotTables = new Aspose.Cells.Pivot.PivotTableCollection(sheetInfo.Worksheet);
			}

			// Only the target's file name is used, looked up under xl/pivotTables/.
			string fn = "xl/pivotTables/" + Path.GetFileName(rel.Target);
			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);

			if (xr != null)
			{
				if (_impData.Workbook.m_InterruptMonitor.CheckInterrupt())
				{
					return;
				}
				_impData.ProcessedEntries[fn] = "";

				ImpPivotTable impPivotTable = new ImpPivotTable(_impData, sheetInfo, rel.Target);
				impPivotTable.Read(xr);
				xr.Close();
			}
		}

		internal override void ReadConnections()
		{
			string[] xlEntryName = GetBookXlEntryName(EntryRelType.Connections, "connections.xml", true);
			string fn = xlEntryName[0];

			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			if (xr != null)
			{
				_impData.ProcessedEntries[fn] = "";
				ImpConnections cns = new ImpConnections(_impData);
				cns.Read(xr);
				xr.Close();
			}
		}
		#endregion

		#region read timelines

		internal override void ReadPivotTimelines(DataImpWorksheet sheetInfo)
		{
			if (sheetInfo.TimelineRels == null || sheetInfo.TimelineRels.Count == 0)
				return;

			ArrayList list = sheetInfo.TimelineRels;
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				DataRelationship rel = (DataRelationship)list[i];
				// Each timeline part is looked up by file name under xl/timelines/; missing parts
				// are skipped silently.
				string fn = "xl/timelines/" + Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(rel.Target);
				XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);

				if (xr != null)
				{
					_impData.ProcessedEntries[fn] = "";

					ImpTimeline imp = new ImpTimeline(_impData, sheetInfo, rel.Target, rel.Uri);
					imp.Read(xr);
					xr.Close();
				}
			}
		}

		internal override void ReadPivotTimelineCaches()
		{
			ArrayList list = _impData.TimelineCacheRels;
			if (list == null)
				return;

			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				DataRelationship rel = (DataRelationship)list[i];
				string fn = Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(rel.Target);
				// The cache reader is built before the part is known to exist, but it is only used
				// when the reader opens.
				ImpTimelineCache imp = new ImpTimelineCache(_impData, fn, rel.Uri);

				string cachePath = "xl/timelineCaches/" + fn;
				XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, cachePath);
				if (xr != null)
				{
					_impData.ProcessedEntries[cachePath] = "";
					imp.Read(xr);
					xr.Close();
				}
			}
		}

		#endregion
		#region read slicers
		internal override void ReadPivotSlicerCaches()
		{
			ArrayList list = _impData.SlicerCacheRels;
			if (list == null)
				return;

			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				DataRelationship rel = (DataRelationship)list[i];
				string fn = Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(rel.Target);
				// Same pattern as timeline caches, with parts taken from xl/slicerCaches/.
				ImpSlicerCache imp = new ImpSlicerCache(_impData, fn, rel.Uri);

				string cachePath = "xl/slicerCaches/" + fn;
				XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, cachePath);
				if (xr != null)
				{
					_impData.ProcessedEntries[cachePath] = "";
					imp.Read(xr);
					xr.Close();
				}
			}
		}

		internal override void ReadPivotSlicers(DataImpWorksheet sheetInfo)
		{
			if (sheetInfo.SliceRels == null || sheetInfo.SliceRels.Count == 0)
				return;

			ArrayList list = sheetInfo.SliceRels;
			for (int i = 0; i < list.Count; i++)
			{
				DataRelationship rel = (DataRelationship)list[i];
				// Each slicer part is looked up by file name under xl/slicers/; missing parts are
				// skipped.
				string fn = "xl/slicers/" + Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(rel.Target);
				XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);

				if (xr != null)
				{
					_impData.ProcessedEntries[fn] = "";

					ImpSlicer imp = new ImpSlicer(_impData, sheetInfo, rel.Target, rel.Uri);
					imp.Read(xr);
					xr.Close();
				}
			}
		}
		#endregion
		/// <summary>
		/// Read the Comment
		/// </summary>
		/// <param name="sheetInfo"></param>
		/// <param name="rel"></param>
		internal override void ReadComment(DataImpWorksheet sheetInfo, DataRelationship rel)
		{
			string[] xlEntryName = OpenXMLUtil.GetXlEntryName(sheetInfo.Entries[2], rel.Target, false);
			string fn = xlEntryName[0];
			// Returns when the target could not be resolved to a part name.
			if (fn == null) return;

			_impData.ProcessedEntries[fn] = "";

			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			if (xr == null)
			{
				return;
			}
			ImpComments impComments = new ImpComments(_impData, sheetInfo);
			impComments.Read(xr);

			xr.Close();
		}

		#region ChartSheet  & Read CHART!!!
		/// <summary>
		/// 读取Chart Sheet
		/// </summary>
		internal override void ReadChartSheetData(DataImpWorksheet sheetInfo)
		{
			string fn = sheetInfo.Entries[0];

			ImpChartSheet iws = new ImpChartSheet(_impData, sheetInfo);
			_impData.ProcessedEntries[fn] = "";
			XmlTextReader xr = PalXmlStreamUtil.CreateXmlReader(_zFile, fn);
			// A missing chart sheet part raises a warning and changes the sheet's type to
			// Worksheet instead of failing.
			if (xr == null)
			{
				WarningInfo w = new WarningInfo(ExceptionType.IO, "File is corrupted");
				_workbook.Settings.WarningCallback.Warning(w);
				sheetInfo.Worksheet.Type = SheetType.Worksheet;
				return;
			}
			iws.Read(xr);

			xr.Close();
		}

		/// <summary>
		/// 读取CRTX文件
		/// </summary>
		internal static bool ReadCrtx(Stream stream, Aspose.Cells.Charts.Chart chart)
		{
			Workbook book = chart.Sheets.Workbook;
			Worksheet ws = chart.Worksheet;
			// The stream is opened as a zip package holding a chart template.
			Aspose.Cells.Zip.ZipFile zipFile = Aspose.Cells.Zip.ZipFile.Read(stream);
			Aspose.Cells.Charts.SeriesCollection bcrSeries = chart.NSeries;

			// The content types part names the chart template part; without it the chart is left
			// untouched.
			string crtxName = ImpContentTypes.ReadCrtx(zipFile);
			if (string.IsNullOrEmpty(crtxName))
			{
				return false;
			}
			string crtxName1 = Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(crtxName);
			using (DataImpWhole iw = new DataImpWhole(book))
			{
				string relPath = "_rels/.rels";
				Hashtable relMap = null;
				XmlTextReader reader = PalXmlStreamUtil.CreateXmlReader(zipFile, relPath);

				if (reader != null)
				{
					// Only the package-root relationships are read, with an empty base directory.
					relMap = ImpRelationships.Read(reader, iw, book, zipFile, "", relPath);
					reader.Close();
				}
				else
				{
					return false;
				}

				string fn = null;
				string fileType = null;
				// The first relationship whose target ends with the template's file name is used.
				foreach (DataRelationship rel in relMap.Values)
				{
					if (rel.Target.EndsWith(crtxName1))
					{
						fn = rel.Target;
						fileType = rel.Type;
						break;
					}

				}
				if (fn == null)
				{
					return false;
				}

				// The chart is reset only after a matching target was found, so every false return
				// leaves the chart as it was.
				chart.Reset();
				DataImpWorksheet iws = new DataImpWorksheet(iw, ws);
				ImpDrawing id = new ImpDrawing(iws, null, relMap, zipFile, "", null);
				id.ReadChart(chart, null, fn, fileType);
				return true;
			}
		}

		internal static Aspose.Cells.Drawing.Shape ReadDgmDrawings(Aspose.Cells.Drawing.Shape dgmShape, bool smart)
		{

			Aspose.Cells.Zip.ZipFile zipFile = null;
			bool isAlternativeXML = false;

			Workbook book = dgmShape.Sheets.Workbook;

			// Uses the originally loaded package kept on the workbook when available; otherwise
			// the shape's alternative XML bytes are opened as a zip.
			if (book.OpenXMLKeepData != null && book.OpenXMLKeepData.OriginFile != null)
			{
				zipFile = book.OpenXMLKeepData.OriginFile.zFile;

			}
			else
			{
				byte[] desArray = dgmShape.SpContainer.AlternativeXML;
				if (desArray == null)
				{
					return null;
				}
				zipFile = Aspose.Cells.Zip.ZipFile.Read(new MemoryStream(desArray));
				isAlternativeXML = true;
			}
			// Element 4 of the SmartArt targets is the data part path, and its relationships path
			// is built from its directory.
			string dataPath = ((Aspose.Cells.Drawing.SmartArtShape)dgmShape).targets[4];
			string baseDir = Aspose.Cells.Internal.Porting.PalPathUtil.GetDirectoryName(dataPath).Replace("\\", "/");
			XmlTextReader reader = null;
			// Alternative XML packages try a ".rel" suffix first and fall back to ".rels" by
			// appending "s".
			string relPath = baseDir + "/_rels/" + Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(dataPath) + (isAlternativeXML ? ".rel" : ".rels");

			// Returns null when the data part is not in the package.
			if (zipFile.FindEntry(dataPath, false) == -1) return null;
			Hashtable relMap = null;
			reader = PalXmlStreamUtil.CreateXmlReader(zipFile, relPath);
			if (reader == null && isAlternativeXML)
			{
				reader = PalXmlStreamUtil.CreateXmlReader(zipFile, relPath + "s");
			}


			if (reader != null)
			{
				relMap = ImpRelationships.Read(reader, null, book, zipFile, baseDir + "/", relPath);
				reader.Close();
			}
			Worksheet ws = dgmShape.Worksheet;
			using (DataImpWhole iw = new DataImpWhole(book))
			{
				DataImpWorksheet iws = new DataImpWorksheet(iw, ws);
				ImpDgmData imp = new ImpDgmData(book, zipFile, dataPath, isAlternativeXML);
				imp.InitDoc();
				reader = PalXmlStreamUtil.CreateXmlReader(zipFile, dataPath);
				ImpDrawing id = new ImpDrawing(iws, null, relMap, zipFile, dataPath, reader);

				// The read shapes are collected into a new shape collection with its own
				// workbook-level drawing container, not into the worksheet's shapes.
				Aspose.Cells.Drawing.ShapeCollection source = new Aspose.Cells.Drawing.ShapeCollection(ws.Sheets, ws, new Aspose.Cells.MsoDrawing.DggContainer(ws.Sheets, Aspose.Cells.MsoDrawing.DggContainerType.Workbook), ws, -1);
				id._shapes = source;
				Aspose.Cells.Drawing.Shape shape = id.ReadDgm(dgmShape, imp);

				// The rebuilt shape keeps the original shape's render-on-export setting.
				shape.IsExportShapeByRender = dgmShape.IsExportShapeByRender;
				reader.Close();
				return shape;
			}
		}
		#endregion

		#endregion
	}
}
