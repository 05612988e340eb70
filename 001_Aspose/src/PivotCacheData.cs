/*
 * Builds and maintains a pivot cache from either one worksheet range or a set of consolidation
 * areas. Header cells or area labels become cache fields, each data row or body cell becomes a
 * record, and option bits on each field record which kinds of values were seen. The constructor
 * and ReloadSourceData run the same loaders. Each loader hands the previous field list to a
 * CacheBuilder, rebuilds the fields, and then calls MergeOldFields to carry over formula fields,
 * groupings and old shared items. Several methods scan every worksheet's pivot tables to find
 * those whose cgpe is this cache, and cgie holds a ushort bitmask of display options.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Pivot;

/// <summary>
/// A pivot cache that holds its source definition, cache fields and records.
/// </summary>
internal sealed class PivotCacheData : PivotCache
{
	/// <summary>
	/// Builds a cache from a sheet or consolidation source, with sources giving the reference text
	/// for the field names. The source object is stored in cgid before loading because
	/// MergeOldFields reads SourceType, which goes through cgid. Any other source type throws
	/// ArgumentException before a refresher is created.
	/// </summary>
	internal PivotCacheData(PivotCacheCollection collection, PivotTableSourceType sourceType,
		string[] sources, PivotPageFields pageFields,
		bool autoPage, int cacheIndex, Worksheet sheet)
	{
		cgic = collection;

		// 37 is 1 | 4 | 32, so auto format, grand totals and multi-filter start on and every other
		// option bit starts off.
		cgie = 37;
		cghz = cacheIndex;
		// cgik starts as the serial number of default(DateTime) under the workbook's 1904 date
		// setting; ReloadSourceData later replaces it with the current time.
		cgik = CellsHelper.GetDoubleFromDateTime(
		    default(DateTime), collection.cgjn.cjet().Settings.Date1904);
		switch (sourceType)
		{
			case PivotTableSourceType.Sheet:
				{
					PivotCacheSheetSource sheetSource = new PivotCacheSheetSource(this);
					FormulaParser3 parser;
					// With no sheet the parser is bound to the workbook object returned by cjet();
					// otherwise it is bound to the given sheet.
					if (sheet == null)
					{
						parser = new FormulaParser3(cgic.cgjn.cjet(), CellFlags2.None, false);
					}
					else
					{
						parser = new FormulaParser3(sheet, CellFlags2.None, false);
					}
					// Headers-off mode is switched on before the parser reads the field names.
					parser.SetHeadersOffMode();
					sheetSource.SetFieldNames(sources, parser);
					sheetSource.Refresh();
					cgid = sheetSource;
					CacheBuilder builder = new CacheBuilder(this);
					LoadSheetSource(sheetSource, builder);
				}
				break;
			case PivotTableSourceType.Consolidation:
				{
					PivotFieldSet fieldSet = new PivotFieldSet(this, sources, pageFields, autoPage);
					FormulaParser3 parser;
					if (sheet == null)
					{
						parser = new FormulaParser3(cgic.cgjn.cjet(), CellFlags2.None, false);
					}
					else
					{
						parser = new FormulaParser3(sheet, CellFlags2.None, false);
					}
					parser.SetHeadersOffMode();
					fieldSet.SetFieldNames(sources, parser);
					fieldSet.Refresh();
					cgid = fieldSet;
					CacheBuilder builder = new CacheBuilder(this);
					LoadConsolidationSource(fieldSet, builder);
				}
				break;
			default:
				throw new ArgumentException("impossibgle");
		}
		// The refresher is created only after the records are loaded and is passed this cache.
		cgir = new PivotCacheRefresher();
		cgir.lrx(this);
	}

	/// <summary>
	/// Builds an empty cache with no source object, so SourceType reports Unknown and
	/// HasSourceRecords returns false. The only option bit it changes is multi-filter (32).
	/// </summary>
	internal PivotCacheData(PivotCacheCollection collection)
	{
		cgic = collection;
		cgik = CellsHelper.GetDoubleFromDateTime(
		    default(DateTime), collection.cgjn.cjet().Settings.Date1904);
		cgir = new PivotCacheRefresher();
		SetAllowMultiFilter(true);
	}

	/// <summary>
	/// Drops the references to the refresher, source, fields, owning collection, records, pages and
	/// cgib. Methods that dereference cgic or cgij cannot run after this.
	/// </summary>
	public override void Dispose()
	{
		cgir = null;
		cgid = null;
		cgij = null;
		cgic = null;
		cgig = null;
		cgim = null;
		cgib = null;
		GC.SuppressFinalize(this);
	}

	public override PivotTableSourceType SourceType
	{
		get
		{
			if (cgid == null)
			{
				return PivotTableSourceType.Unknown;
			}
			return cgid.GetSourceType();
		}
	}

	internal override bool HasSourceRecords()
	{
		if (cgid == null)
		{
			return false;
		}
		return cgid.HasCacheSource();
	}

	/// <summary>
	/// Counts the fields whose IsFlag4 is false. For example, five fields with two flagged give 3,
	/// and a missing field list gives 0.
	/// </summary>
	internal override int VisibleFieldCount()
	{
		if (cgij == null)
		{
			return 0;
		}
		int count = 0;

		foreach (CacheField field in cgij)
		{
			if (!field.IsFlag4())
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Checks its sources in a fixed order. A non-null cgih returns cgii; otherwise a loaded record
	/// set returns its own count. With neither, a sheet source returns its range height minus the
	/// header row (an 11-row range gives 10), and anything else falls back to cgii.
	/// </summary>
	internal override int RecordCount()
	{
		if (cgih != null)
		{
			return cgii;
		}
		if (cgig != null)
		{
			return cgig.Count;
		}

		if (cgid != null && cgid.GetSourceType() == PivotTableSourceType.Sheet)
		{
			PivotCacheSheetSource sheetSource = (PivotCacheSheetSource)cgid;
			if (sheetSource.GetCurrentRange() != null)
			{
				return sheetSource.GetCurrentRange().RowCount - 1;
			}
		}
		return cgii;
	}

	/// <summary>
	/// Returns null when there is no source; otherwise the source formats its own field names.
	/// </summary>
	internal override string[] GetSourceItems(FormatOptions options, bool flag)
	{
		if (cgid == null)
		{
			return null;
		}
		return cgid.GetFieldNames(options, flag);
	}

	/// <summary>
	/// Only sheets whose cizy() is true are searched, and tables are matched by reference on cgpe.
	/// The cache counts as unreferenced when no table on any sheet points at it.
	/// </summary>
	internal override bool IsUnreferenced()
	{
		foreach (Worksheet sheet in cgic.cgjn)
		{
			if (sheet.cizy())
			{
				foreach (PivotTable table in sheet.cixz)
				{
					if (table.cgpe == this)
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Checks whether a pivot table other than the specified one uses this cache.
	/// </summary>
	internal override bool IsSharedWithOtherTable(PivotTable pivotTable)
	{
		foreach (Worksheet sheet in cgic.cgjn)
		{
			if (sheet.cizy())
			{
				foreach (PivotTable table in sheet.cixz)
				{
					// The given table is skipped even if it uses this cache, so a cache used only
					// by that table reports false.
					if (table != pivotTable && table.cgpe == this)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// cgid must be set, because it is dereferenced without a check. A sheet source matches when
	/// the sheet owning its range's cells is the given sheet. A consolidation source matches when
	/// any one of its areas lies on that sheet, and every other source type returns false.
	/// </summary>
	internal override bool IsSourcedFrom(Worksheet sheet)
	{
		PivotTableSourceType sourceType = cgid.GetSourceType();
		switch (sourceType)
		{
			case PivotTableSourceType.Sheet:
				Range range = ((PivotCacheSheetSource)cgid).GetCurrentRange();
				return range != null && range.chaa.cbmq == sheet;
			case PivotTableSourceType.Consolidation:
				PivotFieldSet fieldSet = (PivotFieldSet)(cgid);
				for (int index = 0; index < fieldSet.abse.Length; index++)
				{
					Range areaRange = fieldSet.abse[index].bmvc.GetCurrentRange();
					if (areaRange != null && areaRange.chaa.cbmq == sheet)
					{
						return true;
					}
				}
				break;
		}
		return false;
	}

	internal override void CopyFrom(PivotCache source, CopyOptions options)
	{
		cghy = source.cghy;
		// A new source of the same type is created and then filled from the other cache's source,
		// so the two caches do not hold the same source object.
		cgid = PivotSource.CreateSource(this, source.SourceType);
		cgid.CopyFrom(source.cgid, options);

		//Copy flags
		cgie = source.cgie;

		//When copying the whole worksheet, the cache index should not be changed.
		if (options.cdai())
		{
			cghz = source.cghz;
		}
		// The copy is registered in options.ccxw under the source cache's index, whether or not
		// cghz was copied above.
		options.ccxw[source.cghz] = this;

		cgib = source.cgib;
		cgil = source.cgil;
		cgin = source.cgin;
		cgio = source.cgio;
		cgip = source.cgip;
		cgiq = source.cgiq;
		cgis = source.cgis;
		cgik = source.cgik;
		cgih = source.cgih;
		cgii = source.cgii;
		cgit = source.cgit;
		cgja = source.cgja;

		// Each list below is rebuilt with newly constructed elements, so the copy never holds the
		// source's list objects. A null list in the source leaves this cache's own list as it was.
		if (source.cgiu != null)
		{
			cgiu = new System.Collections.Generic.List<CacheFieldRange>();
			foreach (CacheFieldRange range in source.cgiu)
			{
				CacheFieldRange end = new CacheFieldRange(range.adis, range.adit);
				cgiu.Add(end);
			}
		}

		if (source.cgiv != null)
		{
			cgiv = new System.Collections.Generic.List<CacheGroupItem>();
			foreach (CacheGroupItem f in source.cgiv)
			{
				CacheGroupItem end = new CacheGroupItem(f.awjl, f.awjm);
				cgiv.Add(end);
			}
		}

		if (source.cgiw != null)
		{
			cgiw = new System.Collections.Generic.List<CacheParameterInfo>();
			foreach (CacheParameterInfo parameter in source.cgiw)
			{
				CacheParameterInfo end = new CacheParameterInfo(parameter);
				cgiw.Add(end);
			}
		}

		if (source.cgix != null)
		{
			cgix = new System.Collections.Generic.List<CacheDimension>();
			foreach (CacheDimension dimension in source.cgix)
			{
				CacheDimension end = new CacheDimension(dimension);
				cgix.Add(end);
			}
		}

		if (source.cgiz != null)
		{
			cgiz = new System.Collections.Generic.List<CacheFieldDataItem>();
			foreach (CacheFieldDataItem item in source.cgiz)
			{
				CacheFieldDataItem end = new CacheFieldDataItem();
				end.abbz(item, options);
				cgiz.Add(end);
			}
		}

		if (source.cgiy != null)
		{
			cgiy = new System.Collections.Generic.List<CacheFieldInfo>();
			foreach (CacheFieldInfo info in source.cgiy)
			{
				CacheFieldInfo end = new CacheFieldInfo();
				end.arnj(info);
				cgiy.Add(end);
			}
		}

		if (source.cgia != null)
		{
			this.cgia = new PivotCacheIdTracker();
			this.cgia.CopyFrom(source.cgia, options, this);
		}

		if (source.cgig != null)
		{
			this.cgig = new CacheRecordSet(this);
			this.cgig.bjsc(source.cgig);
		}

		this.cgih = source.cgih;

		if (source.cgij != null)
		{
			int length = source.cgij.Count;
			this.cgij = new List<CacheField>(length);
			for (int i = 0; i < length; i++)
			{
				// Each copied field is created with this cache as its owner and no name, and its
				// name and settings then come from the source field.
				CacheField field = new CacheField(this, null, true);
				field.CopyFrom(source.cgij[i], true);
				this.cgij.Add(field);
			}
		}

		if (source.cgim != null)
		{
			int size = source.cgim.Count;
			this.cgim = new PageCollection();
			for (int i = 0; i < size; i++)
			{
				// Page entries are likewise re-created against this cache before their contents
				// are copied in.
				PageRef page = new PageRef(this);
				page.cafi(source.cgim[i], options);
				this.cgim.AddPage(page);
			}
		}

		if (source.cgir != null)
		{
			this.cgir = new PivotCacheRefresher();
			this.cgir.lrx(source.cgir);
		}
	}

	/// <summary>
	/// Looks the name up with an exact, case-sensitive match and requires cgij to exist. On a
	/// match, cgjb receives the field's position and the field is only reparsed when a non-empty
	/// formula differs from the stored one. Otherwise a new field is appended, cgjb stays -1, and
	/// the new field is pushed into every pivot table that uses this cache.
	/// </summary>
	internal override void AddOrUpdateField(string name, string formula)
	{
		cgjb = -1;

		for (int v = 0; v < cgij.Count; v++)
		{
			CacheField field = cgij[v];
			if (field.Name != null && field.Name == name)
			{
				// A null or empty formula leaves an existing field's formula untouched.
				if (!string.IsNullOrEmpty(formula) && !formula.Equals(field.Formula))
				{
					field.Formula = formula;
					FormulaParser3 parser = new FormulaParser3(cgic.cgjn.cjet(), CellFlags2.None, false);
					// The parser is pointed at the field before the formula text is turned into
					// tokens, the same order used for new fields and in ResolveFieldSources.
					parser.adry(field);
					field.FormulaTokens = parser.ParseFormulaStringToBytes(formula, true);
				}
				cgjb = v;
				return;
			}
		}
		CacheField newField = new CacheField(this, name, formula);

		cgij.Add(newField);

		FormulaParser3 newFieldParser = new FormulaParser3(cgic.cgjn.cjet(), CellFlags2.None, false);
		newFieldParser.adry(newField);
		newField.FormulaTokens = newFieldParser.ParseFormulaStringToBytes(formula, true);

		// Each table that uses this cache gets the new field, plus any other formula field it
		// lacks by name. This way the table's base fields cover every formula field in the cache.
		foreach (Worksheet sheet in cgic.cgjn)
		{
			if (sheet.cizy())
			{
				for (int i = 0; i < sheet.cixz.Count; i++)
				{
					if (sheet.cixz[i].cgpe == this)
					{
						sheet.cixz[i].BaseFields.cglo(newField);
						for (int j = 0; j < cgij.Count; j++)
						{
							CacheField other = cgij[j];
							if (other.HasFormulaContent() && other != newField && sheet.cixz[i].BaseFields[other.Name] == null)
							{
								sheet.cixz[i].BaseFields.cglo(other);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the cache's position in its owning collection, matched by reference, or -1 when the
	/// collection does not contain it.
	/// </summary>
	internal override int GetCacheIndex()
	{
		for (int v = 0; v < cgic.Count; v++)
		{
			if (cgic[v] == this)
			{
				return v;
			}
		}
		return -1;
	}

	/// <summary>
	/// Sets type bits from every shared item of the field at index, which must be a valid position.
	/// Bits are only ever set, never cleared, so kinds seen earlier stay marked.
	/// </summary>
	internal override void RefreshFieldTypes(int index)
	{
		double d;
		CacheField field = cgij[index];
		for (int g = 0; g < field.SharedItems.Count; g++)
		{
			FormulaValue3 value = field.SharedItems[g];
			switch (value.GetKind())
			{
				case ValueKind7.Text:
					field.SetOptionSixtyFour(true);
					break;
				case ValueKind7.Number:
					d = value.GetNumber();
					// A number counts as an integer only when it is below int.MaxValue in
					// magnitude and has no fraction. For example, 3.0 sets option two, while 3.5
					// or 3e10 sets option four.
					if (System.Math.Abs(d) < int.MaxValue && (int)d == d)
					{
						field.SetOptionTwo(true);
					}
					else
					{
						field.SetOptionFour(true);
					}
					break;
				case ValueKind7.DateTime:
					field.SetOptionEight(true);
					break;
				case ValueKind7.Bool:
					field.SetOptionSixteen(true);
					break;
				case ValueKind7.Byte:
					field.SetOptionThirtyTwo(true);
					break;
				case ValueKind7.Error:
					field.SetOptionOne(true);
					break;
				default:
					break;
			}
		}
	}

	internal override void UpdateSourceCells(int index, int count, Worksheet sheet)
	{
		cgid.InsertCells(index, count, sheet);
	}

	internal override void InsertSourceCells(int index, int count, Worksheet sheet)
	{
		cgid.DeleteCells(index, count, sheet);
	}

	internal override void DeleteSourceCells(int index, int count, Worksheet sheet)
	{
		cgid.MoveCells(index, count, sheet);
	}

	/// <summary>
	/// Appends each field that has a formula or formula content to the caller's list, without
	/// clearing entries already there.
	/// </summary>
	internal override void CollectFields(ArrayList fields)
	{
		for (int e = 0; e < cgij.Count; e++)
		{
			CacheField field = cgij[e];
			if (field.Formula != null || field.HasFormulaContent())
			{
				fields.Add(field);
			}
		}
	}

	/// <summary>
	/// Gives one flag per visible field, set when any pivot table using this cache shows all items
	/// for the base field at that position.
	/// </summary>
	bool[] GetShowAllItemsFlags()
	{
		bool[] shown = new bool[VisibleFieldCount()];
		foreach (Worksheet sheet in cgic.cgjn)
		{
			if (sheet.cizy())
			{
				foreach (PivotTable pt in sheet.cixz)
				{
					if (pt.cgpe == this)
					{
						// Only positions present in both arrays are read. With 4 visible fields
						// and a table of 6 base fields, only the first 4 are checked.
						int minCount = shown.Length < pt.BaseFields.Count ? shown.Length : pt.BaseFields.Count;
						for (int i = 0; i < minCount; i++)
						{
							if (pt.BaseFields[i].ShowAllItems)
								shown[i] = true;
						}
					}
				}
			}
		}
		return shown;
	}

	/// <summary>
	/// Copies items from the previous version of a field into the freshly loaded one, so items that
	/// no longer occur in the data can survive a reload. Nothing happens when either field has no
	/// shared items. Items with bhip set are always carried over, and other items are added only
	/// under the caps described below.
	/// </summary>
	private void MergeFieldItems(CacheField oldField, CacheField field, Hashtable existingItems, CacheBuilder builder, bool showAllItems, int fieldIndex)
	{
		int maxItems = 65534; //MS Excel 2007 supports 65534 items
		if (oldField.SharedItems == null || oldField.SharedItems.Count == 0)
		{
			return;
		}
		if (field.SharedItems == null)
		{
			return;
		}
		// cgis caps how many missing old items may be added back, and -1 stands for 65535. With
		// cgis = 0, no non-bhip old item is restored.
		int maxMissingItems = cgis;
		if (maxMissingItems == -1)
		{
			maxMissingItems = 65535;
		}
		int missingCount = 0;
		bool dateGroupOnly = oldField.IsDateGroupOnly();
		FormulaValue3 value;
		ValueCollection2 items = field.SharedItems;
		int item;
		for (item = 0; item < oldField.SharedItems.Count; item++)
		{
			value = oldField.SharedItems[item];
			// Before a bhip item is added to a full list, the first non-bhip item is removed if it
			// is shared. If that first non-bhip item is not shared, the whole merge stops there.
			if (value.bhip)
			{
				if (items.Count >= maxItems)
				{
					for (int index = 0; index < items.Count; index++)
					{
						FormulaValue3 existing = items[index];
						if (!existing.bhip)
						{
							if (existing.IsShared)
							{
								items.RemoveAt(index);
								break;
							}
							else
							{
								return;
							}
						}
					}
				}
				// The builder records the old item index against the position the value is about
				// to take, which is why it runs before AddItem.
				builder.bpxd(fieldIndex, item, field.SharedItems.Count);
				field.SharedItems.AddItem(value);
				if (oldField.HasAnyGroupOption())
				{
					field.MergeGroupOptions(oldField);
				}
			}
			else if (!dateGroupOnly && items.Count < maxItems)
			{
				// The flag below decides whether the old item is skipped. With cgis = -1, an item
				// is added when the table shows all items, and a shared item is skipped otherwise.
				// With any other cgis, the item is added, up to cgis of them.
				if (oldField.Grouping == null || (oldField.SharedItems != null && oldField.SharedItems.Count != 0))
				{
					bool flag = true;
					if (cgis == -1 & showAllItems)
					{
						flag = false;
					}
					else if (cgis == -1 && value.IsShared)
					{
						flag = true;
					}
					else
					{
						flag = false;
					}
					if (!flag)
					{
						// Old items are matched against the new ones by display string, so only
						// values not already present are added back. Each added value is marked
						// shared, and the field's type bit for its kind is set.
						string key = value.GetDisplayString(cgic.cgjn.cjet());
						if (existingItems[key] == null && missingCount < maxMissingItems)
						{
							missingCount++;
							value.IsShared = true;
							items.AddItem(value);
							switch (value.GetKind())
							{
								case ValueKind7.Text:
									field.SetOptionSixtyFour(true);
									// Text longer than 255 characters also sets flag 128 on the
									// field.
									if (value.GetStringValue().Length > 255)
									{
										field.SetFlag128(true);
									}
									break;
								case ValueKind7.Number:
									if (value.IsEmptyResult())
									{
										field.SetOptionTwo(true);
									}
									else
									{
										field.SetOptionFour(true);
									}
									break;
								case ValueKind7.DateTime:
									field.SetOptionEight(true);
									break;
								case ValueKind7.Bool:
									field.SetOptionSixteen(true);
									break;
								case ValueKind7.Byte:
									field.SetOptionThirtyTwo(true);
									break;
								case ValueKind7.Error:
									field.SetOptionOne(true);
									break;
								default:
									break;
							}
						}
					}
				}
			}
		}

	}

	/// <summary>
	/// A single parser is reused for every formula field with non-empty formula text.
	/// </summary>
	internal override void ResolveFieldSources(CacheBuilder builder)
	{

		FormulaParser3 parser = new FormulaParser3(cgic.cgjn.cjet(), CellFlags2.None, false);
		for (int o = 0; o < cgij.Count; o++)
		{
			CacheField field = cgij[o];
			if (field.HasFormulaContent() && !String.IsNullOrEmpty(field.Formula))
			{
				// FieldRefs is reset before parsing, then the stored formula text is rewritten
				// from the new tokens so that text and tokens match.
				field.FieldRefs = new List<CacheFieldItems>();
				parser.adry(field);
				cgij[o].FormulaTokens = parser.ParseFormulaStringToBytes(field.Formula, true);
				cgij[o].Formula = cgij[o].ExportFormula(CellFlags2.None, null);
			}
		}
	}


	/// <summary>
	/// Remaps the field and item indexes held by each page's area filters after a reload, using the
	/// builder's old-to-new maps.
	/// </summary>
	internal override void RemapAreaFilters(CacheBuilder builder)
	{
		if (this.cgim == null)
		{
			return;
		}
		int count = this.cgim.Count;
		int j;
		PageRef formatEntry = null;
		PivotAreaFilterCollection pafs = null;
		PivotAreaFilter paf = null;
		int count2 = 0;
		IndexList indexes = null;
		int count3 = 0;

		// The loop runs backwards so that RemoveAt does not shift entries not yet visited.
		for (int i = count - 1; i >= 0; i--)
		{
			formatEntry = this.cgim[i];
			pafs = formatEntry.cafh.cggs;
			count2 = pafs.Count;

			bool flag = false;
			for (int k = 0; k < count2; k++)
			{
				paf = pafs[k];
				// If the filter's field no longer maps to a new field, the whole page entry is
				// removed. Filters earlier in that page have already been rewritten in place by
				// then.
				int newIndex = builder.bpxf(paf.cghs());
				if (newIndex == -1)
				{
					flag = true;
					break;
				}

				paf.cgho((ushort)newIndex);
				// The page entry is refreshed once, after its first filter has been remapped.
				if (k == 0)
				{
					formatEntry.cafi(formatEntry.cafd);
				}
				indexes = paf.cghl;
				count3 = indexes.lxt();

				for (j = 0; j < count3; j++)
				{
					// Item indexes with no mapping (-1) are left as they were.
					int newIndex2 = builder.bpxd(paf.cghs(), indexes[j]);
					if (newIndex2 != -1)
					{
						indexes[j] = newIndex2;
					}
				}
			}
			if (flag)
			{
				this.cgim.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Finds the first item in target that IsEqualTo the source item at index, using a linear scan.
	/// It returns -1 when either collection is null, when index is past the end of source, or when
	/// nothing matches.
	/// </summary>
	private int FindItemIndex(int index, ValueCollection2 source, ValueCollection2 target)
	{
		if (source == null || index >= source.Count || target == null)
		{
			return -1;
		}
		FormulaValue3 value = source[index];
		for (int w = target.Count, i = 0; i < w; i++)
		{
			if (target[i].IsEqualTo(value) == true)
			{
				return i;
			}
		}
		return -1;
	}

	internal override void ReloadSourceData(CacheBuilder builder)
	{
		// Stamps cgik with the current time as a serial number under the workbook's date system.
		cgik = CellsHelper.GetDoubleFromDateTime(System.DateTime.Now, cgic.cgjn.cjet().Settings.Date1904);
		// Clearing cgih makes RecordCount stop returning cgii directly and read the newly loaded
		// record set instead. Only sheet and consolidation sources are reloaded.
		this.cgih = null;
		switch (cgid.GetSourceType())
		{
			case PivotTableSourceType.Sheet:
				LoadSheetSource((PivotCacheSheetSource)this.cgid, builder);
				break;

			case (PivotTableSourceType.Consolidation):
				LoadConsolidationSource((PivotFieldSet)this.cgid, builder);
				break;
		}

	}


	/// <summary>
	/// Reads the header row into fields and each later row into a record, leaving the old fields
	/// untouched when the source has no current range.
	/// </summary>
	void LoadSheetSource(PivotCacheSheetSource source, CacheBuilder builder)
	{
		Range sourceRange = source.GetCurrentRange();
		if (sourceRange == null)
		{
			return;
		}
		int firstColumn = 0, lastRow = 0, firstRow = 0, column;
		string name, key;
		bool flag;
		int num, fieldIndex;
		Cells cells = sourceRange.chaa;

		Hashtable names;
		int cellColumn = 0, position = 0;
		TreeNode node;
		BorderStyles rowKey;
		int lastColumn;
		Cell cell;
		CellRecord4 range, cellRecord;
		Operand2[] matchItemArray;

		// The localized auto name is registered in advance under key -1, so no header can take it
		// unchanged; a header equal to it gets a numeric suffix.
		string staticStr = cgic.cgjn.cjet().Settings.GlobalizationSettings.PivotSettings.GetTextOfProtectedName("Concept：Auto");
		firstRow = sourceRange.FirstRow;
		firstColumn = sourceRange.FirstColumn;
		int columnCount = sourceRange.ColumnCount;
		lastColumn = firstColumn + sourceRange.ColumnCount - 1;

		// The current field list goes to the builder before cgij is replaced by a fresh list with
		// one slot per column.
		List<CacheField> HouseFields = cgij;
		builder.bpxd(HouseFields);
		cgij = new List<CacheField>(sourceRange.ColumnCount);

		// The last row is clamped to one past the sheet's last data row, and to at least one row
		// below the header. With FirstRow 5 and RowCount 100, lastRow is 104 and 99 record slots
		// are made. If MaxDataRow is 20, lastRow becomes 21 and 16 slots are made.
		lastRow = sourceRange.FirstRow + sourceRange.RowCount - 1;
		if (lastRow > cells.MaxDataRow + 1)
		{
			lastRow = cells.MaxDataRow + 1;
		}
		if (lastRow <= sourceRange.FirstRow)
		{
			lastRow = sourceRange.FirstRow + 1;
		}
		cgig = new CacheRecordSet(this, lastRow - sourceRange.FirstRow, columnCount);
		cell = null;
		names = new Hashtable();
		names.Add(staticStr.ToLower(), -1);

		var curRow = cells.Rows[firstRow];
		for (column = 0; column < sourceRange.ColumnCount; column++)
		{
			cell = curRow.chnw(column + firstColumn, true, false);

			name = cell == null ? null : cell.cbkg();
			// A blank header becomes "Field" followed by the formatted column offset within the
			// range.
			if (string.IsNullOrEmpty(name))
			{
				name = "Field" + NumberFormatter.aped(column);
			}

			key = name.ToLower();

			// Names are compared in lower case. A second "Sales" header tries suffixes 2, 3 and so
			// on until the lower-cased key is free.
			if (names.Contains(key))
			{
				num = 2;
				while (names.Contains(key + NumberFormatter.aped(num)))
				{
					num++;
				}
				name += num.ToString();
				key += NumberFormatter.aped(num);
			}
			names.Add(key, column);

			cgij.Add(new CacheField(this, name, false));
		}

		int row = firstRow;
		flag = true;
		// Data starts on the row after the header.
		firstRow++;
		range = new CellRecord4();
		cellRecord = range;
		// Only rows that are actually stored are visited. When the next stored row jumps past the
		// expected one (say from row 7 to row 10), rows 8 and 9 are empty, so every field is
		// marked as containing empty values.
		var rows = cells.Rows.chom.vyf(firstRow, lastRow, false);
		BorderStyles fields = new BorderStyles();
		while (rows.syd())
		{
			node = rows.GetFormat();
			rowKey = node.ResolveKey(fields, 31);

			if (flag && row + 1 < rowKey.yyf)
			{
				MarkAllFieldsContainEmpty();
				flag = true;
			}
			row = rowKey.yyf;

			var cursor = node.oni(firstColumn, lastColumn, false);
			if (cursor == null)
			{
				if (flag && row + 1 < rowKey.yyf)
				{
					MarkAllFieldsContainEmpty();
					flag = true;
				}
				continue;
			}
			// The record slot is chosen by the row's offset from the first data row.
			matchItemArray = this.cgjh()[rowKey.yyf - firstRow];

			// fieldIndex tracks the last column that held a stored cell and starts one column
			// before the range. Any gap in column numbers marks the skipped columns as empty.
			fieldIndex = firstColumn - 1;
			while (true)
			{
				position = cursor.Position();
				if (position < 0)
				{
					break;
				}
				cellRecord = node.ReadValueAt(position, range, 7);
				cellColumn = cellRecord.bwab;
				column = cellColumn - firstColumn;
				// For example, a cell at column 3 followed by one at column 6 marks columns 4 and
				// 5 as empty.
				if (fieldIndex + 1 < cellColumn)
				{
					this.MarkFieldsContainEmpty(matchItemArray, firstColumn, fieldIndex + 1, cellColumn);
				}
				AddCellValue(cells, node, cellRecord, this.cgij[column], column, matchItemArray);
				fieldIndex = cellColumn;
			}

			// Columns after the row's last stored cell are also marked empty.
			if (fieldIndex < lastColumn)
			{
				MarkFieldsContainEmpty(matchItemArray, firstColumn, fieldIndex + 1, lastColumn + 1);
			}
		}

		// Rows missing at the end of the range mean the data has empty rows there, so every field
		// is marked.
		if (flag && row < lastRow)
		{
			MarkAllFieldsContainEmpty();
		}

		// Old fields are merged before the builder finishes with this cache.
		MergeOldFields(builder);
		builder.bpxd(this);
	}

	/// <summary>
	/// Option one is the bit set whenever a field is found to contain an empty value.
	/// </summary>
	private void MarkAllFieldsContainEmpty()
	{
		foreach (CacheField field in cgij)
		{
			field.SetOptionOne(true);
		}
	}

	/// <summary>
	/// Sheet columns in [startColumn, endColumn) are turned into field positions by subtracting
	/// firstColumn.
	/// </summary>
	private void MarkFieldsContainEmpty(Operand2[] values, int firstColumn, int startColumn, int endColumn)
	{
		for (int column = startColumn; column < endColumn; column++)
		{
			cgij[column - firstColumn].SetOptionOne(true);
		}
	}

	/// <summary>
	/// Reconciles the newly loaded fields with the previous list kept by the builder. Old formula
	/// fields are appended as they are, and an old grouped field with no items is re-created as a
	/// new field. Each field then has its old items merged in and its grouping copied over or
	/// dropped, with group references remapped by name.
	/// </summary>
	void MergeOldFields(CacheBuilder builder)
	{
		List<CacheField> oldFields = builder.bpwt;
		// fieldCount is taken before the appends, so i < fieldCount marks fields read from the
		// source and higher positions mark appended ones.
		int fieldCount = cgij.Count;
		for (int ii = 0; ii < oldFields.Count; ii++)
		{
			CacheField oldField = oldFields[ii];
			if (oldField.Formula != null || oldField.HasFormulaContent())
			{
				cgij.Add(oldField);
			}
			else if (oldField.Grouping != null)
			{
				if (oldField.SharedItems == null || oldField.SharedItems.Count == 0)
				{
					//Create a calculate item without items.
					CacheField field = new CacheField(this, oldField.Name, oldField.IsCompactStorage());
					field.CopyFrom(oldField, builder.bpws.cgsu);
					cgij.Add(field);
				}
			}
		}

		// bpww gets one flag per field, set when that field's grouping is dropped; groups built on
		// it are then removed further down.
		builder.bpww = new bool[cgij.Count];
		bool[] shown = null;
		for (int i = 0; i < cgij.Count; i++)
		{
			CacheField drc = cgij[i];

			// The matching old field is found through the builder's lower-case name map, which
			// gives its position in the old list.
			object obj = builder.bpwu[drc.Name.ToLower()];
			CacheField xVar = null;
			int index = 0;
			if (obj != null)
			{
				index = (int)obj;
				xVar = oldFields[index];
			}

			if (xVar != null)
			{
				if ((xVar.SharedItems != null && xVar.SharedItems.Count > 0) || (xVar.Grouping != null && xVar.Grouping.bzig == -1))
				{
					Hashtable hashtable = null;
					// A consolidation cache uses the item tables the loader stored in builder.bpwr
					// by field position, while a sheet cache asks the record set for the field's
					// table.
					if (SourceType == PivotTableSourceType.Consolidation)
					{
						hashtable = builder.bpwr[i];
					}
					else
					{
						hashtable = cgjh().bjsc(drc);
					}
					if (drc.SharedItems != null || drc.IsSimpleField())
					{
						if (oldFields != null && i < oldFields.Count)
						{
							if (shown == null)
							{
								shown = GetShowAllItemsFlags();
							}
							MergeFieldItems(xVar, drc, hashtable, builder, i < shown.Length ? shown[i] : false, i);
						}
					}
				}
				// Grouping is copied only onto fields read from the source; appended fields keep
				// the grouping object they came with.
				if (i < fieldCount && xVar.Grouping != null)
				{
					drc.Grouping = new PivotGroupingState(drc);
					drc.Grouping.CopyFrom(xVar.Grouping, builder.bpws.cgsu);
				}

				drc.PivotFieldIndex = xVar.PivotFieldIndex;
			}

			if (drc.Grouping != null)
			{
				CacheField drc2 = drc;

				// For a source field, a bzig other than -1 is reset to the field's own position,
				// and ItemIndex is remapped by looking up the old field's name in the new list.
				if (i < fieldCount)
				{
					if (drc.Grouping.bzig != -1)
					{
						drc.Grouping.bzig = i;
					}

					int num4 = drc.Grouping.ItemIndex;
					if (num4 != -1 && num4 < oldFields.Count)
					{
						string k = oldFields[num4].Name;
						int index2 = FindFieldIndex(k);
						if (index2 != -1)
						{
							drc.Grouping.ItemIndex = index2;
						}
					}

					CacheField srtritem = drc;

					//Check whether the calculate item refers to the other calculateditems
					if (drc.Grouping.GetGroupKind() == FilterType2.Derived)
					{
						// A derived group is judged by its first dependent field; with no
						// dependents, no range check is made.
						CacheField[] array = drc.GetDependentFields();

						if (array != null && array.Length != 0)
						{
							srtritem = array[0];
						}
						else
						{
							srtritem = null;
						}
					}

					// A range grouping that no longer fits the data is dropped from both the new
					// and the old field, and recorded in bpwv and bpww.
					if (drc.SharedItems != null && srtritem != null && srtritem.Grouping.GetGroupKind() == FilterType2.Range)
					{
						// With the range flag set, the grouping survives only if the field is
						// date-group-only; without it, the grouping survives only if all items are
						// text.
						if (srtritem.Grouping.HasRangeFlag())
						{
							if (!drc.IsDateGroupOnly())
							{
								drc.Grouping = null;
								builder.bpwv = true;
								builder.bpww[i] = true;
								if (xVar != null)
								{
									xVar.Grouping = null;
								}
							}
						}
						else
						{
							if (!drc.IsPureTextItems())
							{
								drc.Grouping = null;
								builder.bpwv = true;
								builder.bpww[i] = true;
								if (xVar != null)
								{
									xVar.Grouping = null;
								}
							}
						}
					}
				}
				else
				{
					// For an appended group field, bzig is its base field's position in the old
					// list.
					int index2 = drc.Grouping.bzig;
					if (builder.bpwv && index2 >= 0 && index2 < builder.bpww.Length && builder.bpww[index2])
					{
						// The group is removed when its base field's grouping was dropped or its
						// base field's name no longer exists. The i-- keeps the loop on the
						// element that slid into this slot.
						cgij.RemoveAt(i);
						i--;
						continue;
					}

					if (index2 >= 0 && index2 < oldFields.Count)
					{
						string k = oldFields[index2].Name;
						int index3 = FindFieldIndex(k);
						if (index3 != -1)
						{
							drc.Grouping.bzig = index3;
						}
						else
						{
							cgij.RemoveAt(i);
							i--;
							continue;
						}
					}

					// drc2 becomes the base field whose items feed the group refresh.
					drc2 = cgij[drc.Grouping.bzig];
				}

				if (drc.Grouping != null && drc.Grouping.IsGrouped())
				{
					drc.Grouping.Refresh(drc2, builder, xVar);
				}
			}
		}

	}




	/// <summary>
	/// Searches from the end, so when names repeat the last field with that exact, case-sensitive
	/// name is returned; -1 when none matches.
	/// </summary>
	private int FindFieldIndex(string name)
	{
		for (int e = cgij.Count - 1; e >= 0; e--)
		{
			if (name.Equals(cgij[e].Name))
			{
				return e;
			}
		}
		return -1;
	}

	/// <summary>
	/// Builds the shared items of one consolidation page field from the item index each area
	/// assigns to that page. It returns a table that maps each upper-cased item text to its
	/// position.
	/// </summary>
	private Hashtable BuildPageFieldItems(PivotFieldSet source, int pageIndex, CacheField field, CacheField oldField)
	{
		int[] itemIndexes;
		int k, x, y, num, num2, itemIndex;
		bool noBlank = true;

		ValueCollection2 railroadLine;
		bool flag;
		Hashtable hashtable = new Hashtable();
		railroadLine = new ValueCollection2();
		int num4 = 0;

		// One index is taken per area, with -1 meaning the area has no item for this page.
		itemIndexes = new int[source.abse.Length];
		for (y = 0; y < source.abse.Length; y++)
		{
			itemIndexes[y] = source.abse[y].bmvb[pageIndex];
		}

		int swap = 0;
		flag = false;
		// Bubble sort in ascending order, stopping early when a pass makes no swap.
		for (num2 = 0; num2 < itemIndexes.Length; num2++)
		{
			flag = false;
			for (k = itemIndexes.Length - 2; k >= num2; k--)
			{
				if (itemIndexes[k + 1] < itemIndexes[k])
				{
					swap = itemIndexes[k + 1];
					itemIndexes[k + 1] = itemIndexes[k];
					itemIndexes[k] = swap;
					flag = true;
				}
			}

			if (!flag)
			{
				break;
			}
		}

		// Each distinct index adds its text once. For example, areas giving [2, -1, 0, 2] sort to
		// [-1, 0, 2, 2], which yields items 0 and 2 at positions 0 and 1, followed by one blank
		// item because of the -1.
		for (x = 0; x < itemIndexes.Length; x++)
		{
			itemIndex = itemIndexes[x];
			if (itemIndex == -1)
			{
				if (noBlank)
				{
					noBlank = false;
				}
			}
			else
			{
				for (num = 0; num < x; num++)
				{
					if (itemIndex == itemIndexes[num])
					{
						break;
					}
				}

				if (num == x)
				{
					hashtable.Add(source.absf[pageIndex][itemIndex].ToUpper(), num4++);
					railroadLine.AddString(source.absf[pageIndex][itemIndex]);
				}
			}
		}

		// The blank item always goes last, after all named items.
		if (!noBlank)
		{
			railroadLine.AddEmpty();
		}

		// A previous field at the same position passes on its name.
		if (oldField != null)
		{
			field.Name = oldField.Name;
		}
		field.SharedItems = railroadLine;
		field.SetOptionSixtyFour(true);

		return hashtable;
	}

	/// <summary>
	/// Stores one cell's value in the record slot for fieldIndex and sets the field's type bit. A
	/// null record is stored as an empty value.
	/// </summary>
	private void AddCellValue(Cells cells, TreeNode node, CellRecord4 record, CacheField field, int fieldIndex, Operand2[] values)
	{
		if (record == null)
		{
			field.SetOptionOne(true);
			cgjh().bjsc(values, fieldIndex);
			return;
		}
		// The value is resolved with bwag(true) before its kind is examined.
		CellRecord4 value = record.bwag(true);

		switch (value.bwad)
		{
			case ValueKind5.Empty:
				field.SetOptionOne(true);
				this.cgjh().bjsc(values, fieldIndex);
				return;
			// Integers carry a date bit instead of the integer bit when the cell's style is a date
			// format.
			case ValueKind5.Integer:
				Aspose.Cells.Style style = Cell.cbjy(cells, node, record);
				int num = (int)value.bwae;
				if (style.IsDateTime)
				{
					field.SetOptionEight(true);
					cgjh().bjsd(values, fieldIndex, (double)num);
				}
				else
				{
					field.SetOptionTwo(true);
					cgjh().bjsc(values, fieldIndex, (double)num);
				}
				break;
			case ValueKind5.Number:
				double num2 = (double)value.bwae;
				bool flag = false;
				// A number is treated as a date only when it lies in [0, 2958466) and the cell's
				// style is a date format.
				if (num2 >= 0.0 && num2 < 2958466.0 && Cell.cbjy(cells, node, record).IsDateTime)
				{
					field.SetOptionEight(true);
					this.cgjh().bjsd(values, fieldIndex, num2);
					flag = true;
				}
				if (!flag)
				{
					// Non-date numbers are split by whether they have a fraction: 42.0 sets option
					// two and 42.5 sets option four.
					if (Math.Abs(num2) <= long.MaxValue && num2 == (long)num2)
					{
						field.SetOptionTwo(true);
					}
					else
					{
						field.SetOptionFour(true);
					}
					cgjh().bjsc(values, fieldIndex, num2);
				}
				break;
			case ValueKind5.Boolean:
				this.cgjh().bjsc(values, fieldIndex, (bool)value.bwae);
				field.SetOptionSixteen(true);
				return;
			case ValueKind5.Error:
				this.cgjh().bjsc(values, fieldIndex, (byte)value.bwae);
				field.SetOptionThirtyTwo(true);
				return;
			default:
				// Text longer than 255 characters is cut to 255 when cghy is set, and otherwise
				// sets flag 128. The text bit is set only when the field has no group option.
				string text = (string)value.bwae;
				if (text.Length > 255)
				{
					if (this.cghy)
					{
						text = text.Substring(0, 255);
					}
					else
					{
						field.SetFlag128(true);
					}
				}
				cgjh().bjsc(values, fieldIndex, text);
				if (!field.HasAnyGroupOption())
				{
					field.SetOptionSixtyFour(true);
				}
				break;
		}
	}

	/// <summary>
	/// Returns null instead of throwing when the list is null or the index is past its end.
	/// </summary>
	private CacheField GetFieldAt(List<CacheField> fields, int index)
	{
		if (fields == null || index >= fields.Count)
		{
			return null;
		}
		return fields[index];
	}

	/// <summary>
	/// Lays out a consolidation cache with a fixed shape. Field 0 holds the row labels, field 1 the
	/// column labels and field 2 the values, and one field follows per page field. Each of these
	/// takes the name of the old field at the same position when there is one.
	/// </summary>
	private void LoadConsolidationSource(PivotFieldSet source, CacheBuilder builder)
	{
		Cell cell;
		CacheField oldField;
		int areaIndex, pageIndex, x, column;
		Cells cells;
		ushort[] array;
		List<CacheField> HouseFields = cgij;
		builder.bpxd(HouseFields);

		oldField = null;
		// The field count is three plus one per page field, so two page fields give five.
		int num = (source.absf == null) ? 0 : source.absf.Length;
		int length = 3 + num;
		cgij = new List<CacheField>(length);
		CacheField field = new CacheField(this, "数据", true);

		cgij.Add(field);
		oldField = GetFieldAt(HouseFields, 0);
		builder.bpwr = new Hashtable[3];
		if (oldField != null)
		{
			field.Name = oldField.Name;
		}

		CacheField field2 = new CacheField(this, "列", true);
		cgij.Add(field2);
		oldField = GetFieldAt(HouseFields, 1);

		if (oldField != null)
		{
			field2.Name = oldField.Name;
		}

		CacheField field3 = new CacheField(this, "行", false);
		cgij.Add(field3);
		oldField = GetFieldAt(HouseFields, 2);

		if (oldField != null)
		{
			field3.Name = oldField.Name;
		}

		// builder.bpwr gets one slot per field; page fields fill slots 3 and up here, and the row
		// and column tables fill slots 0 and 1 at the end.
		builder.bpwr = new Hashtable[num + 3];
		if (source.absf != null)
		{
			for (pageIndex = 0; pageIndex < source.absf.Length; pageIndex++)
			{
				cgij.Add(new CacheField(this, "页" + NumberFormatter.aped(pageIndex + 1), true));
				Hashtable pageItems = BuildPageFieldItems(source, pageIndex, cgij[3 + pageIndex], GetFieldAt(HouseFields, 3 + pageIndex));

				builder.bpwr[3 + pageIndex] = pageItems;
			}
		}

		// The record count is the sum over areas of (rows − 1) × (columns − 1), leaving out each
		// area's label row and label column. A 5×4 area gives 12 records.
		int num2 = 0;
		for (int j = 0; j < source.abse.Length; j++)
		{
			Range areaRange = source.abse[j].bmvc.GetCurrentRange();
			num2 += (areaRange.RowCount - 1) * (areaRange.ColumnCount - 1);
		}

		cgig = new CacheRecordSet(this, num2, length);
		Hashtable hashtable = new Hashtable();
		ValueCollection2 railroadLine = new ValueCollection2();
		field.SharedItems = railroadLine;

		Operand2[] its = new Operand2[1];
		Hashtable hashtable2 = new Hashtable();
		ValueCollection2 railroadLine2 = new ValueCollection2();
		field2.SharedItems = railroadLine2;
		int num6 = 0;
		cell = null;
		int num7 = 0;

		// In each area the first row holds column labels (from the second column on), the first
		// column holds row labels, and every other cell is a value.
		for (areaIndex = 0; areaIndex < source.abse.Length; areaIndex++)
		{
			Range range = source.abse[areaIndex].bmvc.GetCurrentRange();
			cells = range.chaa;
			int num3 = range.FirstRow;
			int num4 = range.RowCount - 1;
			int num5 = range.FirstColumn;
			int num10 = range.ColumnCount - 1;
			array = null;

			if (source.abse[areaIndex].bmvb != null)
			{
				array = new ushort[source.abse[areaIndex].bmvb.Length];

				for (x = 0; x < array.Length; x++)
				{
					if (source.abse[areaIndex].bmvb[x] == -1)
					{
						array[x] = (ushort)(cgij[3 + areaIndex].SharedItems.Count - 1);
					}
					else
					{
						array[x] = (ushort)source.abse[areaIndex].bmvb[x];
					}
				}
			}

			int[] columnItems = new int[num10];
			Operand2[] array3 = new Operand2[num10];

			// Each column label is read into a scratch array and turned into an item index against
			// the column field's shared items.
			for (column = 1; column <= num10; column++)
			{
				cell = cells.cbmz(num3, num5 + column, false);

				AddCellValue(cells, cell.cbjt.chnu, cell.cbju, field2, column - 1, array3);
				columnItems[column - 1] = CacheRecordSet.bjsc(array3[column - 1], field2, railroadLine2, hashtable2);
			}

			// Each body cell becomes one record. It holds the row label index, the column label
			// index, the cell value, and then the area's page item indexes.
			for (int num11 = 1; num11 <= num4; num11++)
			{
				cell = cells.cbmz(num11 + num3, num5, false);
				AddCellValue(cells, cell.cbjt.chnu, cell.cbju, field, 0, its);

				num6 = CacheRecordSet.bjsc(its[0], field, railroadLine, hashtable);

				for (int index = 0; index < num10; index++)
				{
					Operand2[] array2 = cgig[num7];

					cgig.bjsc(array2, 0, num6);
					cgig.bjsc(array2, 1, columnItems[index]);

					// A missing body cell passes a null record, so it is stored as an empty value.
					cell = cells.CheckCell(num11 + num3, num5 + index + 1);
					AddCellValue(cells, cell == null ? null : cell.cbjt.chnu, cell == null ? null : cell.cbju, field3, 2, array2);

					for (int aryIndex = 0; aryIndex < array.Length; aryIndex++)
					{
						cgig.bjsc(array2, 3 + aryIndex, array[aryIndex]);
					}

					num7++;
				}
			}
		}

		// Slots 0 and 1 get the row and column tables, which MergeOldFields reads by field
		// position for consolidation caches.
		builder.bpwr[0] = hashtable;
		builder.bpwr[1] = hashtable2;
		MergeOldFields(builder);
		builder.bpxd(this);
	}

	/// <summary>
	/// Each accessor pair reads or writes one cgie bit: 1 auto format, 2 auto-fit, 4 grand totals,
	/// 8 row totals, 16 column totals, 32 multi-filter, 64 headers, 128 empty rows, 256 empty
	/// columns and 512 error values.
	/// </summary>
	internal override bool UseAutoFormat()
	{
		return HasOptionFlag(1);
	}

	internal override void SetUseAutoFormat(bool value)
	{
		SetOptionFlag(value, 1);
	}

	internal override bool AutoFitColumns()
	{
		return HasOptionFlag(2);
	}

	internal override void SetAutoFitColumns(bool value)
	{
		SetOptionFlag(value, 2);
	}

	internal override bool ShowGrandTotals()
	{
		return HasOptionFlag(4);
	}

	internal override void SetShowGrandTotals(bool value)
	{
		SetOptionFlag(value, 4);
	}

	internal override bool ShowRowTotals()
	{
		return HasOptionFlag(8);
	}

	internal override void SetShowRowTotals(bool value)
	{
		SetOptionFlag(value, 8);
	}

	internal override bool ShowColumnTotals()
	{
		return HasOptionFlag(16);
	}

	internal override void SetShowColumnTotals(bool value)
	{
		SetOptionFlag(value, 16);
	}

	internal override bool AllowMultiFilter()
	{
		return HasOptionFlag(32);
	}

	internal override void SetAllowMultiFilter(bool value)
	{
		SetOptionFlag(value, 32);
	}

	internal override bool HasHeaders()
	{
		return HasOptionFlag(64);
	}

	internal override void SetHasHeaders(bool value)
	{
		SetOptionFlag(value, 64);
	}

	internal override bool ShowEmptyRows()
	{
		return HasOptionFlag(128);
	}

	internal override void SetShowEmptyRows(bool value)
	{
		SetOptionFlag(value, 128);
	}

	internal override bool ShowEmptyColumns()
	{
		return HasOptionFlag(256);
	}

	internal override void SetShowEmptyColumns(bool value)
	{
		SetOptionFlag(value, 256);
	}

	internal override bool ShowErrorValues()
	{
		return HasOptionFlag(512);
	}

	internal override void SetShowErrorValues(bool value)
	{
		SetOptionFlag(value, 512);
	}

	//Set the specified value.
	internal override void SetOptionFlag(bool value, int flag)
	{
		// The bit is cleared first and then set only when value is true. From 37, clearing 4 gives
		// 33, and setting 2 gives 39.
		this.cgie &= (ushort)~flag;
		this.cgie = (ushort)(this.cgie | (value ? ((ushort)flag) : 0));
	}

	//Check whether the specified value is set.
	internal override bool HasOptionFlag(int flag)
	{
		// Any bit of a multi-bit mask is enough for this to return true.
		return ((this.cgie & flag) != 0);
	}

	/// <summary>
	/// Binds the source's formulas to the visitor. Nothing happens without a source.
	/// </summary>
	internal override void ApplyCalcOptions(FormulaVisitor visitor)
	{
		if (cgid == null)
		{
			return;
		}
		if (this.cgid.GetSourceType() == PivotTableSourceType.Sheet)
		{
			PivotCacheSheetSource sheetSource = (PivotCacheSheetSource)this.cgid;
			sheetSource.BindFormula(visitor);
		}
		else if (cgid.GetSourceType() == PivotTableSourceType.Consolidation)
		{
			PivotFieldSet consolidationSource = (PivotFieldSet)cgid;
			// Consolidation areas are bound one by one, stopping after the first area for which
			// the visitor reports data.
			for (int i = 0; i < consolidationSource.abse.Length; i++)
			{
				consolidationSource.abse[i].bmvc.BindFormula(visitor);
				if (visitor.HasData())
				{
					break;
				}
			}
		}
	}
}
