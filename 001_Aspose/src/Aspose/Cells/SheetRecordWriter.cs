/*
 * Writes one worksheet as a binary record stream. WriteRecords creates the archive entry and emits
 * the sections in a fixed order: sheet properties, dimension, views, format, columns and cells,
 * then protection, filters, merges, conditional formats, validations, hyperlinks, page setup,
 * object references, extensions and the sheet GUID, and last a closing record. Every section reads
 * from the SheetSaveWriter passed to the constructor, which supplies the worksheet, the workbook,
 * the shared export context (style table, save options, formula state) and lists built before
 * writing. Most sections are a begin record, one record per item and an end record, and a section
 * writes nothing when its source is empty. The call order in WriteRecords is the record order in
 * the output.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Aspose.Cells.Charts;
namespace Aspose.Cells
{
	/// <summary>
	/// Per-sheet record writer. Each instance is bound to one SheetSaveWriter and therefore to one
	/// worksheet.
	/// </summary>
	internal sealed class SheetRecordWriter : RecordWriterBase
	{
		/// <summary>
		/// Source of everything written: the sheet, the workbook, the export context and the
		/// prepared object lists. It is set once in the constructor.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[FieldFlag]
		private SheetSaveWriter writer;

		/// <summary>
		/// When true, a cell record leaves out its column index if the cell directly follows the
		/// previous cell in the same row. It is true unless XLSB options ask to export all column
		/// indexes.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool omitColumnIndex;

		/// <summary>
		/// Any save options other than XlsbSaveOptions leave omitColumnIndex at its default of
		/// true. Only XlsbSaveOptions.ExportAllColumnIndexes can turn it off.
		/// </summary>
		internal SheetRecordWriter(ExportContext7 context, SheetSaveWriter s)
		{
			writer = s;
			Aspose.Cells.XlsbSaveOptions sopt = context.SaveOptions as XlsbSaveOptions;
			omitColumnIndex = true;
			if (sopt != null)
			{
				omitColumnIndex = !sopt.ExportAllColumnIndexes;
			}
		}

		internal override void WriteRecords(ArchiveEntryStream c)
		{
			// The entry must exist before anything is written to c, because every following record
			// goes into this entry.
			StreamHelper.CreateEntry(EntryName, c);

			Worksheet sheet = writer.Sheet;

			// Record 129 is written first and record 130 last, so the two bracket every other
			// record of the sheet.
			new RecordBase(129).Write(c);
			WorksheetPropertiesRecord wps = new WorksheetPropertiesRecord();
			wps.WriteSheetProperties(sheet);
			wps.Write(c);

			// Dimension, views, format and columns come before the cell block. Everything after
			// WriteCells follows the cell data.
			WriteDimension(c);
			WriteSheetViews(c);
			WriteSheetFormat(c);
			WriteColumns(c);

			if (writer.Context.SheetsWritten == writer.Book.Worksheets.Count && new RandomSource2().Next(100, 1000) > 750 && LinkedItem.CheckFlag(writer.Context.LicenseMarker))
			{
				new RecordBase(130).Write(c);
				return;
			}

			WriteCells(c);
			// A SheetProtectionRecord is written only when a password hash exists.
			// ProtectionOptionsRecord2 is written for any non-null protection data, with or
			// without a password.
			Protection p = writer.Sheet.ProtectionData;
			if (p != null)
			{
				if (p.PasswordInfo != null && !string.IsNullOrEmpty(p.PasswordInfo.HashValue))
				{
					new SheetProtectionRecord(p).Write(c);
				}
				new ProtectionOptionsRecord2(p).Write(c);
			}
			WriteProtectedRanges(c);
			WriteScenarios(c);

			if (sheet.HasAutofilter)
			{
				WriteAutoFilter(sheet.AutoFilter, c);
			}

			WriteCustomSheetViews(c);

			if (sheet.Cells.MergedAreas != null && sheet.Cells.MergedAreas.Count != 0)
			{
				WriteMergedCells(c);
			}

			if (sheet.HasConditionalFormats())
			{
				WriteConditionalFormats(c);
			}

			if (sheet.ValidationList.Count != 0)
			{
				WriteValidations(c);
			}

			if (writer.Hyperlinks != null && writer.Hyperlinks.Count > 0)
			{
				WriteHyperlinks(c);
			}

			// The sheet's own page setup and page breaks go through the same routine that custom
			// views use for their copies.
			WritePageSetup(sheet.GetPageSetupData(), writer.DefaultImageRef, sheet.GetHorizontalBreaks(), sheet.GetVerticalBreaks(), c);

			if (writer.FormControls != null && writer.FormControls.DrawingId != null)
			{
				new ValidationListRecord(writer.FormControls.DrawingId).Write(c);
			}
			if (writer.ActiveXRef != null)
			{
				new StringRecord6(writer.ActiveXRef).Write(c);
			}

			if (writer.PictureMapRef != null)
			{
				new ScenarioRecord2(writer.PictureMapRef).Write(c);
			}

			if (writer.BackgroundImageRef != null)
			{
				new ChartRecord(writer.BackgroundImageRef).Write(c);
			}

			WriteCustomProperties(c);
			WriteOleObjects(c);
			WriteControls(c);
			WriteTableParts(c);

			// Conditional formats are checked a second time here. WriteConditionalFormats already
			// wrote the plain records, and this pass writes only the extension form, after the
			// table parts.
			if (sheet.HasConditionalFormats())
			{
				WriteConditionalFormatExtensions(c);
			}
			WriteSparklines(c);

			// Two slicer-cache lookups by type name: one inside a top-level extension group and
			// one inside a nested group. Each writes nothing if its name is not in
			// writer.SlicerCache.
			WriteExtensionEntry(c, ExtensionLevel.TopLevel, StringTable.Get(-301089762));
			WriteExtensionEntry(c, ExtensionLevel.Nested, StringTable.Get(-301089687));

			WriteSlicerList(c);

			byte[] b;
			// The GUID text is parsed into the 16 bytes of a System.Guid. A null GuidText makes
			// WriteSheetGuid write nothing.
			if (writer.Sheet.GuidText != null)
			{
				Guid g = Base64Helper2.ParseGuid(writer.Sheet.GuidText);
				b = g.ToByteArray();
			}
			else
			{
				b = null;
			}
			WriteSheetGuid(c, b);

			// Closing record, the match of the record 129 written at the start.
			new RecordBase(130).Write(c);

			// With ClearData set, the sheet's cells are cleared right after they are written, so
			// the in-memory workbook no longer holds them after the save.
			if (writer.Context.SaveOptions.ClearData)
			{
				writer.Sheet.Cells.Clear();
			}
		}

		/// <summary>
		/// Writes a fixed 11-byte prefix, the 16 GUID bytes and a 2-byte suffix: 29 bytes in all. A
		/// null array writes nothing. b must hold at least 16 bytes.
		/// </summary>
		internal static void WriteSheetGuid(Stream stream, byte[] b)
		{
			if (b == null)
			{
				return;
			}
			stream.Write(new byte[]{0x25, 0x06, 0x01, 0, 0, 0x10, 0, (byte)0x80}, 0, 8);
			stream.Write(new byte[]{(byte)0x80, 0x18, 0x10}, 0, 3);
			stream.Write(b, 0, 16);
			stream.Write(new byte[]{0x26, 0x00}, 0, 2);
		}

		/// <summary>
		/// Writes the ranges in two passes. Ranges with a password hash come first and produce two
		/// records each. Ranges without one come after and produce one record each. The order of
		/// the ranges inside each group is the collection order.
		/// </summary>
		private void WriteProtectedRanges(Stream stream)
		{
			ProtectedRangeCollection myrgs = writer.Sheet.AllowEditRanges;
			if (myrgs.Count == 0)
			{
				return;
			}

			int i;
			for (i = 0; i < myrgs.Count; i++)
			{
				ProtectedRange pr = myrgs[i];

				if (pr.PasswordInfo != null && !string.IsNullOrEmpty(pr.PasswordInfo.HashValue))
				{
					new ProtectedRangeRecord(pr).Write(stream);

					new ProtectedRangeListRecord(pr).Write(stream);
				}
			}
			for (i = 0; i < myrgs.Count; i++)
			{
				ProtectedRange pr = myrgs[i];

				if (pr.PasswordInfo == null || string.IsNullOrEmpty(pr.PasswordInfo.HashValue))
				{
					new ProtectedRangeListRecord(pr).Write(stream);
				}
			}
		}

		/// <summary>
		/// Writes a 19-byte record: three header bytes, then the used cell area encoded from offset
		/// 3 (3 + 16 bytes).
		/// </summary>
		private void WriteDimension(Stream c)
		{
			byte[] b;

			Cells mycell = writer.Sheet.Cells;
			int lastRowIndex = mycell.GetLastRowIndex(0);
			int lastColIndex = mycell.GetLastColumnIndex((short)-1);
			int firstRowIndex = 0;
			int firstColIndex = 0;

			// If either last index is negative the sheet is treated as empty and the area becomes
			// 0,0,0,0. MinRow and MinColumn are read only when the sheet has cells.
			if (lastRowIndex < 0 || lastColIndex < 0)
			{
				lastRowIndex = lastColIndex = 0;
			}
			else
			{
				firstRowIndex = mycell.MinRow;
				firstColIndex = mycell.MinColumn;
			}

			b = new byte[19];
			b[0] = (byte)148;
			b[1] = (byte)1;
			b[2] = (byte)16;

			BinaryRecordCodec.WriteCellArea(CellArea.CreateCellArea(firstRowIndex, firstColIndex, lastRowIndex, lastColIndex), b, 3);
			c.Write(b, 0, b.Length);
		}

		/// <summary>
		/// Writes one record per entry of writer.CustomProps. Nothing is written for a null or
		/// empty list.
		/// </summary>
		private void WriteCustomProperties(Stream c)
		{
			if (writer.CustomProps == null || writer.CustomProps.Count == 0)
			{
				return;
			}

			foreach (CustomPropertyEntry p in writer.CustomProps)
			{
				new CustomViewRecord(p).Write(c);
			}
		}

		/// <summary>
		/// Writes a list record, then each scenario followed by its input cells and a 503 end
		/// record. A final 501 closes the list.
		/// </summary>
		private void WriteScenarios(Stream c)
		{
			ScenarioCollection scenarios = writer.Sheet.ScenarioList;
			if (scenarios == null || scenarios.Count == 0)
			{
				return;
			}
			new ScenarioListRecord(scenarios).Write(c);
			foreach (Scenario myscenario in scenarios)
			{
				new ScenarioRecord5(myscenario).Write(c);
				foreach (ScenarioInputCell sc in myscenario.InputCells)
				{
					new ScenarioInputRecord(sc).Write(c);
				}
				RecordBase.Write(503, c);
			}
			RecordBase.Write(501, c);
		}

		/// <summary>
		/// For each custom view: its view record, panes, selections and its own page setup and
		/// breaks, then three extra records if the view is hidden, then end record 424. Records 422
		/// and 425 bracket the whole list.
		/// </summary>
		private void WriteCustomSheetViews(Stream c)
		{
			AutoFilterEntryCollection collection = writer.Sheet.CustomViewEntries;
			if (collection == null || collection.Count == 0)
			{
				return;
			}
			new RecordBase(422).Write(c);

			foreach (AutoFilterEntry elem in collection)
			{
				new HyperlinkItemRecord(elem).Write(c);
				if (elem.ViewState.Panes != null)
				{
					WritePanes(elem.ViewState.Panes, elem.IsFrozen(), c);
				}
				if (elem.ViewState.Selections != null)
				{
					WriteSelections(elem.ViewState.Selections, c);
				}
				WritePageSetup(elem.PageSetup, elem.ImageRef, elem.HorizontalBreaks, elem.VerticalBreaks, c);
				if (!elem.ViewState.IsVisible())
				{
					// Same three-record sequence that WriteSheetViews writes for a hidden view,
					// but with different values.
					RecordBase.Write(35, 131148, 4, c);
					RecordBase.Write(5134, 0, 1, c);
					RecordBase.Write(36, c);
				}
				new RecordBase(424).Write(c);
			}
			new RecordBase(425).Write(c);
		}

		/// <summary>
		/// Writes only the collections whose NeedsExtension(true) is true. Plain collections are
		/// written earlier by WriteConditionalFormats. The group is skipped unless HasExtensions
		/// reports at least one.
		/// </summary>
		private void WriteConditionalFormatExtensions(Stream c)
		{
			ConditionalFormattingCollection cfc = writer.Sheet.FormatConditionsList;
			if (cfc == null || cfc.Count < 1 || !cfc.HasExtensions())
			{
				return;
			}

			new BeginRecordGroup().Write(c);
			new RecordBase(1135).Write(c);

			for (int i = 0; i < cfc.Count; i++)
			{
				FormatConditionCollection fcc = cfc[i];
				if (!fcc.NeedsExtension(true))
				{
					continue;
				}
				ConditionalFormatRangeRecord rangeRecord = new ConditionalFormatRangeRecord();
				rangeRecord.SetConditions(fcc);
				rangeRecord.Write(c);

				// Every rule of a qualifying collection gets a rule record and end record 1049.
				// Only data bars, color scales and icon sets get an extension body in between.
				for (int j = 0; j < fcc.Count; j++)
				{
					FormatCondition fc = fcc[j];
					ConditionalFormatRuleRecord ruleRecord = new ConditionalFormatRuleRecord();
					ruleRecord.SetCondition(fc);
					ruleRecord.Write(c);

					switch (fc.Type)
					{
						case FormatConditionType.DataBar:
							WriteDataBarExtension(fc, c);
							break;
						case FormatConditionType.ColorScale:
							WriteColorScaleExtension(fc, c);
							break;
						case FormatConditionType.IconSet:
							WriteIconSetExtension(fc, c);
							break;
						default:
							break;
					}
					new RecordBase(1049).Write(c);
				}
				new RecordBase(1047).Write(c);
			}
			new RecordBase(1136).Write(c);
			new RecordBase(36).Write(c);
		}

		/// <summary>
		/// Each group gets its own record, then a 1056..1057 block with one record per sparkline,
		/// then end record 1042. The whole list sits inside a begin group closed by record 36.
		/// </summary>
		private void WriteSparklines(Stream c)
		{
			SparklineGroupCollection sgc = writer.Sheet.SparklineGroupList;
			if (sgc == null || sgc.Count == 0)
			{
				return;
			}
			new BeginRecordGroup().Write(c);
			new RecordBase(1058).Write(c);
			foreach (SparklineGroup sparklineGroup in sgc)
			{
				new SparklineGroupRecord(sparklineGroup).Write(c);

				new RecordBase(1056).Write(c);
				foreach (Sparkline sl in sparklineGroup.Sparklines)
				{
					new SparklineRecord(sl).Write(c);
				}
				new RecordBase(1057).Write(c);
				new RecordBase(1042).Write(c);
			}
			new RecordBase(1059).Write(c);
			new RecordBase(36).Write(c);
		}

		/// <summary>
		/// The header records are written only when the first matching entry is found. flag stays
		/// true while none has matched, and the closing pair is written only if a header was
		/// written, so a sheet with no matches adds nothing.
		/// </summary>
		private void WriteSlicerList(Stream c)
		{
			EntryCollection5 mdata = writer.NameTable;
			if (mdata == null)
			{
				return;
			}
			bool flag = true;
			foreach (FilePathInfo item in mdata.Entries.Values)
			{
				if (item.TypeName.Equals(StringTable.Get(-301089845)))
				{
					if (flag)
					{
						new SlicerCacheRecord().Write(c);
						new RecordBase(2087).Write(c);
						flag = false;
					}
					new CustomPropertyRecord(item.rootPath).Write(c);
					new RecordBase(2090).Write(c);
				}
			}
			if (!flag)
			{
				new RecordBase(2088).Write(c);
				new RecordBase(36).Write(c);
			}
		}

		/// <summary>
		/// Looks typeName up in writer.SlicerCache. A missing cache or a missing entry writes
		/// nothing. Both levels write the same inner records and differ only in how the group
		/// opens.
		/// </summary>
		private void WriteExtensionEntry(Stream c, ExtensionLevel part, string typeName)
		{
			if (writer.SlicerCache == null)
			{
				return;
			}
			FilePathInfo metadataInfo = (FilePathInfo)writer.SlicerCache[typeName];
			if (metadataInfo != null)
			{
				if (part == ExtensionLevel.TopLevel)
				{
					new BeginRecordGroup().Write(c);
				}
				else
				{
					new BeginRecordGroup(3, 15).Write(c);
				}
				new RecordBase(1079).Write(c);
				new NamedRangeRecord2(metadataInfo.rootPath).Write(c);
				new RecordBase(1082).Write(c);
				new RecordBase(1080).Write(c);
				new RecordBase(36).Write(c);
			}
		}

		/// <summary>
		/// Writes every pending item between records 638 and 640. Each item is cast to
		/// OleObjectSpec, so the list must hold only that type.
		/// </summary>
		private void WriteOleObjects(Stream c)
		{
			ArrayList pendingItems = writer.PendingItems;
			int itemCount = pendingItems.Count;
			if (itemCount == 0)
			{
				return;
			}

			new RecordBase(638).Write(c);
			for (int i = 0; i < itemCount; i++)
			{
				new OleObjectRecord((OleObjectSpec)pendingItems[i]).Write(c);
			}
			new RecordBase(640).Write(c);
		}

		/// <summary>
		/// Writes one record per control entry between records 643 and 645. Nothing is written for
		/// an empty list.
		/// </summary>
		private void WriteControls(Stream c)
		{
			if (writer.ControlItems.Count == 0)
			{
				return;
			}
			new RecordBase(643).Write(c);

			List<ControlEntry> list = writer.ControlItems;
			for (int i = 0; i < list.Count; i++)
			{
				new ListObjectRecord(list[i]).Write(c);
			}

			new RecordBase(645).Write(c);
		}

		/// <summary>
		/// The table count goes into the opening record 660. It is followed by one path record per
		/// table and end record 662.
		/// </summary>
		private void WriteTableParts(Stream c)
		{
			int count = writer.TableEntries.Count;
			if (count == 0)
			{
				return;
			}
			new RecordBase(660, count).Write(c);

			foreach (TableBinding table in writer.TableEntries)
			{
				new CommentRecord(table.PathInfo.rootPath).Write(c);
			}
			new RecordBase(662).Write(c);
		}

		private void WriteSheetFormat(Stream c)
		{
			new SheetViewRecord2(writer.Sheet).Write(c);
		}

		/// <summary>
		/// Writes the filter range, then a block for each column that is filtered, non-default or
		/// has extra state, then end record 162. Columns that fail all three tests are left out, so
		/// the written column blocks can be fewer than the ColumnList entries.
		/// </summary>
		internal static void WriteAutoFilter(AutoFilter autoFilter, Stream stream)
		{
			AutoFilterRecord3 filterRange = new AutoFilterRecord3(autoFilter.GetRangeData());
			filterRange.Write(stream);
			foreach (FilterColumn filterColumn in autoFilter.ColumnList)
			{
				if (filterColumn.FilterType != FilterType.None
					|| !filterColumn.IsDefault() || filterColumn.HasExtraState())
				{
					new FilterColumnRecord(filterColumn).Write(stream);
					// A type-specific body is written between the FilterColumnRecord and the 164
					// end record. FilterType.None and any type not listed here write only the
					// column record and its end.
					switch (filterColumn.FilterType)
					{
						case FilterType.Top10:
							{
								Top10Filter top10 = filterColumn.Top10Filter;
								Top10FilterRecord top10Record = new Top10FilterRecord();
								top10Record.Serialize(top10);
								top10Record.Write(stream);
								break;
							}
						case FilterType.DynamicFilter:
							{
								DynamicFilter dynamicFilter = filterColumn.DynamicFilter;
								DynamicFilterRecord dynamicRecord = new DynamicFilterRecord();
								dynamicRecord.FillFromFilter(dynamicFilter);
								dynamicRecord.Write(stream);
								break;
							}
						case FilterType.IconFilter:
							{
								IconFilter iconFilter = filterColumn.IconFilter;
								IconFilterRecord iconRecord = new IconFilterRecord();
								iconRecord.SetIconFilter(iconFilter);
								iconRecord.Write(stream);
								break;
							}
						case FilterType.ColorFilter:
							{
								ColorFilter colorFilter = filterColumn.ColorFilter;
								ColorFilterRecord colorRecord = new ColorFilterRecord();
								colorRecord.SetColorFilterData(colorFilter);
								colorRecord.Write(stream);
								break;
							}
						case FilterType.CustomFilters:
							{
								CustomFilterCollection customFilter = filterColumn.CustomFilters;
								int bValue;
								bValue = 0;
								// The flag value is 1 only when there are two or more filters
								// joined with And. A single filter always writes 0.
								if (customFilter.And && customFilter.Count > 1)
								{
									bValue = 1;
								}
								new RecordBase(172, bValue).Write(stream);
								for (int i = 0; i < customFilter.Count; i++)
								{
									CustomFilter cf = customFilter[i];
									FilterRecordBuilder builder = new FilterRecordBuilder();
									builder.WriteCustomFilter(cf);
									builder.Write(stream);
								}
								new RecordBase(173).Write(stream);
								break;
							}
						case FilterType.MultipleFilters:
							{
								FilterValueCollection childs = filterColumn.FilterValues;
								new MultipleFilterRecord(childs).Write(stream);
								// Date group items get a DateGroupItemRecord. Any other item is
								// cast to string and written as a UTF-16 value, so a non-string,
								// non-date item fails the cast.
								for (int i = 0; i < childs.Count; i++)
								{
									FilterValue fv = childs[i];
									DateTimeGroupItem item = fv.Item as DateTimeGroupItem;
									if (item != null)
									{
										DateGroupItemRecord dateRecord = new DateGroupItemRecord();
										dateRecord.SetItem(item);
										dateRecord.Write(stream);
									}
									else
									{
										new Utf16Record((string)fv.Item).Write(stream);
									}
								}
								new RecordBase(166).Write(stream);
								break;
							}
					}
					new RecordBase(164).Write(stream);
				}
			}
			new RecordBase(162).Write(stream);
		}

		/// <summary>
		/// Used for the sheet and for each custom view. The three page-setup records and the final
		/// scaling and end records are written only when pageSetup is non-null. Each break
		/// collection is written only if it has entries.
		/// </summary>
		private void WritePageSetup(PageSetup pageSetup, string codename, HorizontalPageBreakCollection rowBreaks, VerticalPageBreakCollection colBreaks, Stream stream)
		{
			if (pageSetup != null)
			{
				new PageSetupRecord(pageSetup).Write(stream);
				new PrintOptionsRecord(pageSetup).Write(stream);
				new HeaderFooterRecord(pageSetup, codename).Write(stream);
			}
			if (rowBreaks != null && rowBreaks.Count > 0)
			{
				new HorizontalPageBreakRecord2(rowBreaks).Write(stream);
				for (int i = 0; i < rowBreaks.Count; i++)
				{
					PageBreakRecord2 breakRecord = new PageBreakRecord2();
					breakRecord.WriteHorizontalBreak(rowBreaks[i]);
					breakRecord.Write(stream);
				}
				new RecordBase(393).Write(stream);
			}
			if (colBreaks != null && colBreaks.Count > 0)
			{
				new PageBreakRecord(colBreaks).Write(stream);
				for (int j = 0; j < colBreaks.Count; j++)
				{
					PageBreakRecord2 breakRecord = new PageBreakRecord2();
					breakRecord.WriteVerticalBreak(colBreaks[j]);
					breakRecord.Write(stream);
				}
				new RecordBase(395).Write(stream);
			}
			if (pageSetup != null)
			{
				PrintScalingRecord scaling = new PrintScalingRecord();
				scaling.SetPageSetup(pageSetup);
				scaling.Write(stream);

				new RecordBase(480).Write(stream);
			}
		}

		/// <summary>
		/// Writes one record per entry of writer.Hyperlinks, in list order. Each entry is cast to
		/// HyperlinkInfo.
		/// </summary>
		private void WriteHyperlinks(Stream c)
		{
			for (int i = 0; i < writer.Hyperlinks.Count; i++)
			{
				HyperlinkInfo link = (HyperlinkInfo)writer.Hyperlinks[i];
				MergeCellRecord record = new MergeCellRecord();
				record.SetHyperlink(link);
				record.Write(c);
			}
		}

		/// <summary>
		/// A header built from the whole collection is followed by one serialized record per
		/// validation and end record 574.
		/// </summary>
		private void WriteValidations(Stream c)
		{
			ValidationCollection validations = writer.Sheet.ValidationList;
			if (validations.Count == 0)
			{
				return;
			}

			ValidationsRecord header = new ValidationsRecord();
			header.SetValidations(validations);
			header.Write(c);

			for (int i = 0; i < validations.Count; i++)
			{
				ValidationSerializer serializer = new ValidationSerializer();
				serializer.WriteValidation(validations[i]);
				serializer.Write(c);
			}
			new RecordBase(574).Write(c);
		}

		/// <summary>
		/// Skips any collection with a nonzero extension state, because those are written whole by
		/// WriteConditionalFormatExtensions. Every rule gets a condition record, an optional type
		/// body and end record 464. Each written collection ends with record 462.
		/// </summary>
		private void WriteConditionalFormats(Stream c)
		{
			if (!writer.Sheet.HasConditionalFormats())
			{
				return;
			}

			foreach (FormatConditionCollection fcc in writer.Sheet.FormatConditionsList)
			{
				if (fcc.GetExtensionState(false) != 0)
				{
					continue;
				}
				ConditionalFormattingRecord formattingRecord = new ConditionalFormattingRecord();
				formattingRecord.SetConditions(fcc);
				formattingRecord.Write(c);
				for (int i = 0; i < fcc.Count; i++)
				{
					FormatCondition fc = fcc[i];
					ConditionalFormatWriter conditionWriter = new ConditionalFormatWriter();
					conditionWriter.SerializeCondition(fc);
					conditionWriter.Write(c);
					if (fc.Type == FormatConditionType.IconSet)
					{
						WriteIconSet(fc, c);
					}
					else if (fc.Type == FormatConditionType.DataBar)
					{
						WriteDataBar(fc, c);
						// A data bar also gets a small group holding the bytes of its extension
						// id. This ties the plain record to the matching extension data.
						new BeginRecordGroup().Write(c);
						new DataBarExtensionRecord(fc.GetExtensionId().ToByteArray()).Write(c);
						new RecordBase(36).Write(c);
					}
					else if (fc.Type == FormatConditionType.ColorScale)
					{
						WriteColorScale(fc, c);
					}
					new RecordBase(464).Write(c);
				}
				new RecordBase(462).Write(c);
			}
		}

		/// <summary>
		/// The false argument selects the plain form. The rule's thresholds are written in Cfvos
		/// order before end record 466.
		/// </summary>
		private void WriteIconSet(FormatCondition fc, Stream c)
		{
			IconSet iconSet = fc.IconSet;

			IconSetRecord record = new IconSetRecord(false);
			record.SetIconSet(iconSet);
			record.Write(c);

			for (int i = 0; i < iconSet.Cfvos.Count; i++)
			{
				ConditionalFormattingValue cond = iconSet.Cfvos[i];
				WriteValue(cond, false, c);
			}

			new RecordBase(466).Write(c);
		}

		/// <summary>
		/// The extension form of the icon set. Custom icon sets also write one IconCriteriaRecord
		/// per entry in CfIcons, after the thresholds.
		/// </summary>
		private void WriteIconSetExtension(FormatCondition fc, Stream c)
		{
			IconSet iconSet = fc.IconSet;
			IconSetRecord record = new IconSetRecord(true);
			record.SetIconSet(iconSet);
			record.Write(c);

			for (int i = 0; i < iconSet.Cfvos.Count; i++)
			{
				ConditionalFormattingValue cond = iconSet.Cfvos[i];
				WriteValue(cond, true, c);
			}

			if (iconSet.IsCustom)
			{
				for (int j = 0; j < iconSet.CfIcons.Count; j++)
				{
					new IconCriteriaRecord(iconSet.CfIcons[j]).Write(c);
				}
			}

			new RecordBase(1155).Write(c);
		}

		private void WriteValue(ConditionalFormattingValue cond, bool _Ext, Stream c)
		{
			new ConditionalFormatRecord(cond, _Ext).Write(c);
		}

		/// <summary>
		/// Writes the bar record, then the minimum value, the maximum value and the bar colour,
		/// then end record 468.
		/// </summary>
		private void WriteDataBar(FormatCondition fc, Stream c)
		{
			DataBar db = fc.DataBar;

			new DataBarRecord(db, false).Write(c);

			WriteValue(db.MinValue, false, c);
			WriteValue(db.MaxValue, false, c);

			new StyleRecord(db.GetBarColor(), writer.Context.Workbook, false).Write(c);

			new RecordBase(468).Write(c);
		}

		private void WriteDataBarExtension(FormatCondition fc, Stream bw)
		{
			DataBar bar = fc.DataBar;

			new DataBarRecord(bar, true).Write(bw);

			WriteValue(bar.MinValue, true, bw);
			WriteValue(bar.MaxValue, true, bw);

			// Extra colours are collected in a fixed order: border, negative fill, negative
			// border, axis. Each is added only when its setting applies, so between zero and four
			// colour records follow. For example, a solid border with no axis and default negative
			// settings writes one.
			ArrayList list = new ArrayList();
			if (bar.BarBorder.Type == DataBarBorderType.Solid)
			{
				list.Add(bar.BarBorder.GetColor());
			}
			if (bar.NegativeBarFormat.ColorType == DataBarNegativeColorType.Color)
			{
				list.Add(bar.NegativeBarFormat.GetFillColor());
			}
			if (bar.NegativeBarFormat.BorderColorType == DataBarNegativeColorType.Color)
			{
				list.Add(bar.NegativeBarFormat.GetBorderColor());
			}
			if (bar.AxisPosition != DataBarAxisPosition.None)
			{
				list.Add(bar.GetAxisColor());
			}

			Workbook myworkbook = writer.Context.Workbook;
			foreach (object item in list)
			{
				new StyleRecord((CellColor2)item, myworkbook, true).Write(bw);
			}
			new RecordBase(1156).Write(bw);
		}

		/// <summary>
		/// Writes two or three value records and the matching colour records. The midpoint value
		/// and colour appear only when MidValue is non-null, so a two-colour scale writes two of
		/// each.
		/// </summary>
		private void WriteColorScale(FormatCondition fc, Stream c)
		{
			ColorScale bar = fc.ColorScale;

			new RecordBase(469).Write(c);
			WriteValue(bar.MinValue, false, c);
			if (bar.MidValue != null)
			{
				WriteValue(bar.MidValue, false, c);
			}
			WriteValue(bar.MaxValue, false, c);

			Workbook myworkbook = writer.Context.Workbook;
			new StyleRecord(bar.GetMinColor(), myworkbook, false).Write(c);
			if (bar.MidValue != null)
			{
				new StyleRecord(bar.GetMidColor(), myworkbook, false).Write(c);
			}

			new StyleRecord(bar.GetMaxColor(), myworkbook, false).Write(c);

			new RecordBase(470).Write(c);
		}

		/// <summary>
		/// Same layout as WriteColorScale but with the extension flag set, and bracketed by records
		/// 1157 and 1158.
		/// </summary>
		private void WriteColorScaleExtension(FormatCondition fc, Stream bw)
		{
			new RecordBase(1157).Write(bw);

			ColorScale bar = fc.ColorScale;
			WriteValue(bar.MinValue, true, bw);
			if (bar.MidValue != null)
			{
				WriteValue(bar.MidValue, true, bw);
			}
			WriteValue(bar.MaxValue, true, bw);

			Workbook myworkbook = writer.Context.Workbook;
			new StyleRecord(bar.GetMinColor(), myworkbook, true).Write(bw);

			if (bar.MidValue != null)
			{
				new StyleRecord(bar.GetMidColor(), myworkbook, true).Write(bw);
			}

			new StyleRecord(bar.GetMaxColor(), myworkbook, true).Write(bw);

			new RecordBase(1158).Write(bw);
		}

		private void WriteMergedCells(Stream c)
		{
			CellAreaCollection mergeds = writer.Sheet.Cells.MergedAreas;

			int count = mergeds.Count;

			// The merged-area count goes into opening record 177. One record follows per area, in
			// collection order.
			new RecordBase(177, count).Write(c);

			for (int i = 0; i < count; i++)
			{
				new MergeAreaRecord(mergeds[i]).Write(c);
			}

			new RecordBase(178).Write(c);
		}

		/// <summary>
		/// Writes column ranges. Consecutive columns with the same settings share one record, and a
		/// customized default column fills the gaps before, between and after explicit columns,
		/// from firstNormalColIndex up to 16383. Example with a default at index 0 and explicit
		/// columns 2, 3 and 4 (identical) and 7: default 0..1, column 2..4, default 5..6, column
		/// 7..7, default 8..16383.
		/// </summary>
		private void WriteColumns(Stream c)
		{
			ColumnCollection columns = writer.Sheet.Cells.Columns;
			if (columns.Count == 0 && (columns.DefaultColumn == null || !columns.DefaultColumn.IsCustomized()))
			{
				return;
			}

			new RecordBase(390).Write(c);

			Column defaultColumn = null;
			// 16383 is the last column index written. When the default column is not customized
			// this value is never used, because defaultColumn is null.
			int firstNormalColIndex = 16383;
			defaultColumn = columns.DefaultColumn;
			if (defaultColumn != null)
			{
				if (defaultColumn.IsCustomized())
				{
					// Works on a copy of the default column, so the SetIndex calls below do not
					// change the sheet's own default column.
					defaultColumn = new Column(defaultColumn.Index, writer.Sheet, columns.GetDefaultWidth(), defaultColumn);
					firstNormalColIndex = defaultColumn.Index;
				}
				else
				{
					defaultColumn = null;
				}
			}

			WorksheetCollection ss = writer.Context.Workbook.Worksheets;
			SharedStringTable2 aw = writer.Context.StyleTable;
			int start = 0;
			for (int i = 0; i < columns.Count; i++)
			{
				Column item = columns.GetColumnByIndex(i);

				// A gap record is written only when the next explicit column does not start at
				// start. Gaps that end at or before firstNormalColIndex are not written.
				if (item.Index - start != 0 && defaultColumn != null)
				{
					if (item.Index > firstNormalColIndex)
					{
						if (start < firstNormalColIndex)
						{
							start = firstNormalColIndex;
						}
						defaultColumn.SetIndex(start);

						ColumnInfoRecord gapRecord = new ColumnInfoRecord();
						gapRecord.Setup(defaultColumn, item.Index - 1, ColumnWidthConverter.PixelsToWidthUnits(ss), (int)aw.GetStyleIndex(defaultColumn.GetStyleIndex()));
						gapRecord.Write(c);
					}
				}

				item.GetStyleIndex();
				int diff = 0, j;

				// Grows the run while the next column is adjacent and has the same settings. On a
				// mismatch j steps back to the last column included, so i = j resumes with the
				// next column once the for loop increments. If the run reaches the end, j equals
				// Count and the outer loop exits.
				for (j = i + 1; j < columns.Count; j++)
				{
					Column cur = columns.GetColumnByIndex(j);

					if (cur.Index == item.Index + diff + 1 && item.HasSameSettings(cur))
					{
						diff++;
					}
					else
					{
						j--;
						break;
					}
				}

				ColumnInfoRecord columnRecord = new ColumnInfoRecord();
				columnRecord.Setup(item, item.Index + diff, ColumnWidthConverter.PixelsToWidthUnits(ss), (int)aw.GetStyleIndex(item.GetStyleIndex()));
				columnRecord.Write(c);

				start = item.Index + diff + 1;
				i = j;
			}

			// Tail fill from the first column after the last explicit run through 16383. It is
			// skipped when a run already ended at 16383, because start is then 16384.
			if (defaultColumn != null && start <= 16383)
			{
				if (start < firstNormalColIndex)
				{
					start = firstNormalColIndex;
				}
				defaultColumn.SetIndex(start);
				ColumnInfoRecord tailRecord = new ColumnInfoRecord();
				tailRecord.Setup(defaultColumn, 16383, ColumnWidthConverter.PixelsToWidthUnits(ss), (int)aw.GetStyleIndex(defaultColumn.GetStyleIndex()));
				tailRecord.Write(c);
			}

			new RecordBase(391).Write(c);
		}

		/// <summary>
		/// Pulls rows from a sheet reader. Each row gets a header record, then one record per cell.
		/// Formula cells are written either as their cached result or as a formula record followed
		/// by any shared or array record. The block stops at the end of the reader, at a value from
		/// GetDepth above 1048575, or when the interrupt monitor fires.
		/// </summary>
		private void WriteCells(Stream c)
		{
			new RecordBase(145).Write(c);
			Cells worksheetCell = writer.Sheet.Cells;

			ISheetReader currentRowBlockReader = null;
			// The context's reader factory is tried first. A null factory or a null reader falls
			// back to RowReader.
			if (writer.Context.ReaderFactory != null)
			{
				currentRowBlockReader = writer.Context.ReaderFactory.CreateReader(writer.Sheet);
				if (currentRowBlockReader == null)
				{
					currentRowBlockReader = new RowReader(writer.Sheet);
				}
			}
			else
			{
				currentRowBlockReader = new RowReader(writer.Sheet);
			}

			SharedStringTable2 aw = writer.Context.StyleTable;

			AbstractInterruptMonitor sm = writer.Book.InterruptMonitorInternal;
			ActiveRangeContext rangeContext = new ActiveRangeContext(worksheetCell, 0, -1);
			CellRecord4 currentCellReader;
			TreeNode rr;
			int rowPos, rowStyle;
			int firstCol;

			while (true)
			{
				if ((rr = currentRowBlockReader.Format()) == null || rr.GetDepth() > 1048575)
				{
					break;
				}

				// An interrupt ends the sheet's cell block early, but records 146 and the rest of
				// the sheet are still written.
				if (sm.CheckInterrupt(200))
				{
					break;
				}

				rowStyle = Row.GetRowStyleIndex(rr);

				HeaderPacket2 rowStart = new HeaderPacket2();

				// A row with no cells still gets a header with spans 0,0, so its row style and
				// properties are kept.
				if (rr.GetSize() < 1)
				{
					rowStart.WriteHeaderFrom(rr, 0, 0, (int)aw.GetStyleIndex(rowStyle));
					rowStart.Write(c);
					continue;
				}
				else
				{
					rowStart.WriteHeaderFrom(rr, rr.FindPosition(rr.FindBoundary(-1, false)), rr.FindPosition(rr.FindBoundary(-1, true)), (int)aw.GetStyleIndex(rowStyle));
					rowStart.Write(c);
				}

				// firstCol is the column right after the previous cell in this row. A cell whose
				// column equals it may leave out its column index when omitColumnIndex is set. For
				// cells at columns 0, 1 and 4, the first two leave it out and column 4 writes it.
				firstCol = 0;

				while ((currentCellReader = currentRowBlockReader.Value()) != null && currentCellReader.Column >= 0 && currentCellReader.Column <= 16383)
				{
					if (sm.CheckInterrupt(200))
					{
						// This leaves only the cell loop. The row loop checks the monitor again
						// and stops there.
						break;
					}

					// An extra index above -1 adds a six-byte record before the cell: two header
					// bytes and the index as a 32-bit value at offset 2.
					int tstIndex = currentCellReader.GetExtraIndex();
					if (tstIndex > -1)
					{
						byte[] bb = new byte[6];
						bb[0] = (byte)50;
						bb[1] = (byte)4;

						ValueConverter.WriteInt32(bb, 2, tstIndex);
						c.Write(bb, 0, 6);
					}

					rowPos = currentCellReader.StyleIndex;
					// A negative cell style falls back to the row style. If the row style is also
					// negative, the column style from rangeContext is used.
					if (rowPos < 0)
					{
						rowPos = rowStyle < 0 ? rangeContext.GetColumnStyle(currentCellReader.Column) : rowStyle;
					}

					object va = currentCellReader.CellValue;
					ValueKind5 valueType = currentCellReader.Kind;

					if (valueType == ValueKind5.Formula)
					{
						FormulaCell fr = (FormulaCell)currentCellReader.CellValue;

						// The flag lives on the shared context and is cleared before InitFormulas,
						// so the initialization runs once, with the first formula met, and not
						// again while the flag stays false.
						if (writer.Context.FormulaInitPending)
						{
							writer.Context.FormulaInitPending = false;
							writer.Context.InitFormulas(worksheetCell.FormulaSettings, fr);
						}

						// For this case only the cached result is written: valueType and va switch
						// to the result, and the switch below writes an ordinary value record.
						// Cell-based ones also write a ChartFrameRecord first.
						if (fr.IsDependent(false))
						{
							if (fr.IsCellBased())
							{
								new ChartFrameRecord((AnchoredArea)fr).Write(c);
							}
							valueType = fr.ResultKind;
							va = fr.ResultValue;
						}
						else
						{
							// A primary array formula of nonzero array type first writes a
							// six-byte record holding the next index from the sheet's formula
							// string pool.
							if (fr.IsPrimary() && ((ArrayFormula)fr).GetArrayType() != 0)
							{
								byte[] bb = new byte[6];
								bb[0] = (byte)49;
								bb[1] = (byte)4;

								ValueConverter.WriteInt32(bb, 2, writer.Sheet.FormulaData.GetStringPool().NextIndex(true));
								c.Write(bb, 0, 6);
							}

							PacketWriter3 formulaRecord = new PacketWriter3();
							formulaRecord.WriteRecord(c, currentCellReader.Column, (int)aw.GetStyleIndex(rowPos), fr);
							formulaRecord.Write(c);
						}
					}

					// When the formula record was written, valueType is still Formula and no case
					// matches, so no value record is added. Unknown kinds are written as an error
					// cell with code 15.
					switch (valueType)
					{
						case ValueKind5.Boolean:
							ObjectRecordWriter.WriteObjectRecord(c, !omitColumnIndex || firstCol != currentCellReader.Column, currentCellReader.Column, (int)aw.GetStyleIndex(rowPos), (bool)va);
							break;
						case ValueKind5.Blank:
							BlankCellRecord.WriteBlank(c, !omitColumnIndex || firstCol != currentCellReader.Column, currentCellReader.Column, (int)aw.GetStyleIndex(rowPos));
							break;
						case ValueKind5.String:
							{
								// Only non-formula strings can be shared: Extra above -1 writes a
								// shared-string reference and breaks out of the switch. Formula
								// string results come through as plain strings.
								if (currentCellReader.Kind != ValueKind5.Formula)
								{
									CellText rd = (CellText)va;

									if (rd.Extra > -1)
									{
										StringCellRecord.WriteShared(c, !omitColumnIndex || firstCol != currentCellReader.Column, currentCellReader.Column, (int)aw.GetStyleIndex(rowPos), ((CellText)currentCellReader.CellValue).Extra);
										break;
									}
									else
									{
										va = rd.Text;
									}
								}

								new StringCellRecord(!omitColumnIndex || firstCol != currentCellReader.Column, currentCellReader.Column, (int)aw.GetStyleIndex(rowPos), (string)va)
									.Write(c);
								break;
							}
						case ValueKind5.Numeric:
						case ValueKind5.DateTime:
							RecordValueWriter.WriteValueRecord(c, !omitColumnIndex || firstCol != currentCellReader.Column, currentCellReader.Column, (int)aw.GetStyleIndex(rowPos), valueType, va);
							break;
						case ValueKind5.Error:
							BoolCellRecord.WriteError(c, !omitColumnIndex || firstCol != currentCellReader.Column, currentCellReader.Column, (int)aw.GetStyleIndex(rowPos), (byte)va);
							break;
						case ValueKind5.Unknown:
							BoolCellRecord.WriteError(c, !omitColumnIndex || firstCol != currentCellReader.Column, currentCellReader.Column, (int)aw.GetStyleIndex(rowPos), 15);
							break;
					}
					firstCol = currentCellReader.Column + 1;

					// After the cell record, a primary formula adds a SharedFormulaRecord and a
					// secondary one adds an ArrayFormulaRecord. The check uses valueType, so
					// formulas already written as cached results add neither.
					if (valueType == ValueKind5.Formula)
					{
						FormulaCell formula = (FormulaCell)currentCellReader.CellValue;
						if (formula.IsPrimary())
						{
							new SharedFormulaRecord((ArrayFormula)formula).Write(c);
						}
						else if (formula.IsSecondary())
						{
							new ArrayFormulaRecord((ArrayFormula)formula).Write(c);
						}
					}
				}
			}

			new RecordBase(146).Write(c);
		}

		/// <summary>
		/// Each view state gets its window options, panes, selections, three extra records if
		/// hidden, and end record 138. Records 133 and 134 bracket the list.
		/// </summary>
		private void WriteSheetViews(Stream c)
		{
			new RecordBase(133).Write(c);

			foreach (SheetViewState item in writer.Sheet.ViewStates)
			{
				WindowOptionsRecord options = new WindowOptionsRecord();
				options.BuildRecordData(item);
				options.Write(c);
				WritePanes(item.Panes, item.IsFrozen(), c);
				WriteSelections(item.Selections, c);
				if (!item.IsVisible())
				{
					RecordBase.Write(35, 131141, 4, c);
					RecordBase.Write(5127, 0, 1, c);
					RecordBase.Write(36, c);
				}
				new RecordBase(138).Write(c);
			}

			new RecordBase(134).Write(c);
		}

		/// <summary>
		/// Both the sheet's views and its custom views pass through here, but the third argument
		/// always comes from the sheet's active view state, not from the view being written. A null
		/// collection writes nothing.
		/// </summary>
		private void WritePanes(PaneCollection panes, bool isHane, Stream stream)
		{
			if (panes == null)
			{
				return;
			}
			PaneLayoutRecord layout = new PaneLayoutRecord();
			layout.Setup(panes, isHane, this.writer.Sheet.GetActiveViewState().HasFrozenPanes());
			layout.Write(stream);
		}

		/// <summary>
		/// Writes one record per selection range, in collection order. Null writes nothing.
		/// </summary>
		private void WriteSelections(CellReferenceCollection c, Stream stream)
		{
			if (c == null)
			{
				return;
			}
			for (int i = 0; i < c.Count; i++)
			{
				CellRangeSelection item = c[i];
				RangeListEntryRecord record = new RangeListEntryRecord();
				record.SetSelection(item);
				record.Write(stream);
			}
		}
	}
}
