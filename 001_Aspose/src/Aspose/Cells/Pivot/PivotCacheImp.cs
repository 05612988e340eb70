/*
 * Builds and maintains a pivot cache: it fills cache fields and records from a worksheet range or
 * from a set of consolidation ranges, carries items, groups and calculated members across
 * refreshes, and answers queries from the pivot tables that share it. The constructor picks a data
 * source by source type and fills the cache at once. On refresh, InitRecords rebuilds the fields
 * from the source, and CopyOldCacheFields merges in the previous field list kept in the
 * CacheDataInRefresh object. RefreshCalculateFields and RefreshCalculateItems map indexes recorded
 * against those kept fields onto the new ones. Many boolean settings live as bits of one ushort,
 * _sxdbOption, read and written through GetSxDbOption and SetSxDbOption. Pivot tables using the
 * cache are found by walking every worksheet of the owning collection and comparing each table's
 * _pivotCache with this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Collections;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.Pivot
{
    /// <summary>
    /// The Pivot Cache Class.
    /// Represents a Pivot Cache.
    /// When a <see cref="Aspose.Cells.Pivot.PivotTable"/> is added in a worksheet, a correspondent <see cref="Aspose.Cells.Pivot.PivotCache"/> will be generated.
    /// </summary>
    internal class PivotCacheImp : PivotCache
    {
        /// <summary>
        /// Clears the references this cache holds to its data source, fields, records, owning
        /// collection, formulas, current field and Uri, then calls GC.SuppressFinalize so the
        /// runtime skips finalization for it.
        /// </summary>
        override public void Dispose()
        {
            _additionalInfos = null;
            _DataSource = null;
            _keepedRels = null;
            _PivotCacheFields = null;

            _u_pivotCaches = null;
            _PivotCacheRecords = null;

            CurrentCacheField = null;

            PivotFormulas = null;

            Uri = null;

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Read straight from _DataSource, with no null check, so the data source must be assigned
        /// before this is used.
        /// </summary>
        internal override PivotTableSourceType SourceType
        {
            get { return _DataSource.Type; }
        }

        /// <summary>
        /// With no data source the cache is reported as supported (false); otherwise the data
        /// source decides.
        /// </summary>
        internal override bool IsNotSupported
        {
            get
            {
                if (_DataSource == null)
                {
                    return false;
                }
                return _DataSource.IsNotSupported;
            }
        }

        /// <summary>
        /// Counts only fields that come from source columns, skipping those flagged IsNotSrcField.
        /// Example: three source fields plus two flagged fields give 3. A null field list gives 0.
        /// IsShownAllData sizes its array by this count.
        /// </summary>
        internal override int NumberOfBaseFields
        {
            get
            {
                if (_PivotCacheFields == null)
                {
                    return 0;
                }
                int count = 0;
                foreach (PivotCacheField cacheField in _PivotCacheFields)
                {
                    if (cacheField.IsNotSrcField)
                    {
                        continue;
                    }
                    count++;

                }
                return count;
            }
        }

        /// <summary>
        /// Takes the first available source in a fixed order: kept raw record data returns the kept
        /// count, then built records return their count, then a sheet range returns its height
        /// minus the header row, and the kept count is the final fallback. Example: with no records
        /// built and a sheet range of 11 rows, the result is 10.
        /// </summary>
        internal override int RecordCount
        {
            get
            {
                if (_CachedPivotRecordsData != null)
                {
                    return _KeptRecordsCount;
                }

                if (_PivotCacheRecords != null)
                {
                    return _PivotCacheRecords.Count;
                }

                if (_DataSource != null && _DataSource.Type == PivotTableSourceType.Sheet)
                {
                    Range range = ((SheetPivotCacheDataSource)_DataSource).Range;
                    if (range != null)
                    {
                        return ((SheetPivotCacheDataSource)_DataSource).Range.RowCount - 1;
                    }
                }

                return _KeptRecordsCount;
            }
        }

        /// <summary>
        /// Returns null when there is no data source; otherwise the data source produces the text
        /// for the given build info and view flag.
        /// </summary>
        internal override string[] GetSourceData(FormulaBuildRelInfo relInfo, bool forView)
        {
            if (_DataSource == null)
            {
                return null;
            }
            return _DataSource.GetSourceData(relInfo, forView);
        }



        /// <summary>
        /// Returns false at the first pivot table, on any worksheet of the owning collection, whose
        /// _pivotCache is this instance, so true means no pivot table there uses this cache.
        /// </summary>
        internal override bool IsNotRefByPivot()
        {
            foreach (Worksheet sheet in _u_pivotCaches._worksheets)
            {
                if (!sheet.HasPivotTable)
                {
                    continue;
                }
                foreach (Aspose.Cells.Pivot.PivotTable pt in sheet.m_PivotTables)
                {
                    if (pt._pivotCache == this)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same walk as IsNotRefByPivot, but the given table is skipped, so true means some other
        /// pivot table shares this cache.
        /// </summary>
        internal override bool IsRefByOther(PivotTable pt)
        {
            foreach (Worksheet sheet in _u_pivotCaches._worksheets)
            {
                if (!sheet.HasPivotTable)
                {
                    continue;
                }
                foreach (Aspose.Cells.Pivot.PivotTable pt2 in sheet.m_PivotTables)
                {
                    if (pt2 == pt)
                    {
                        continue;
                    }
                    if (pt2._pivotCache == this)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// constructor of default PivotCache
        /// </summary>
        /// <param name="pivotCaches">the collection of pivot caches</param>
        /// <param name="sourceType">the type of the pivot cache source</param>
        /// <param name="sourceData">the data of the pivot table</param>
        /// <param name="pageFields">the page fields of consolidation type</param>
        /// <param name="autoPage">whether to generate the page fields of this pivot table automatically</param>
        /// <param name="streamId">the id of the stream where the cache is defined</param>
        /// <param name="sheet">the worksheet of the pivot table</param>
        internal PivotCacheImp(
            PivotCacheCollection pivotCaches,
            PivotTableSourceType sourceType,
            string[] sourceData,
            PivotPageFields pageFields,
            bool autoPage,
            int streamId,
            Worksheet sheet
            )
        {
            // The owning collection is stored first because the rest of construction reaches the
            // workbook and its settings through it.
            _u_pivotCaches = pivotCaches;
            // 0x25 sets the bits read by IsDataSaved (0x01), RefreshOnFileOpen (0x04) and
            // EnableRefresh (0x20); every other flag starts false.
            _sxdbOption = 0x25;
            Id = streamId;
            // The refresh date starts as the serial value of a default DateTime under the
            // workbook's 1904 date setting; InitRecords later overwrites it with the current time.
            _refreshDateDValue = CellsHelper.GetDoubleFromDateTime(new DateTime(), pivotCaches._worksheets.Workbook.Settings.Date1904);

            // Only sheet and consolidation sources are built here; any other type throws
            // ArgumentException before _additionalInfos is created.
            switch (sourceType)
            {
                case PivotTableSourceType.Sheet:
                    {
                        SheetPivotCacheDataSource cacheSource = new SheetPivotCacheDataSource(this);
                        FormulaParseRelInfo relInfo;
                        // References in the source text are resolved relative to the given
                        // worksheet, or to the workbook when sheet is null, and
                        // ResetForPivotSource is applied before the text is parsed.
                        if (sheet == null)
                        {
                            relInfo = new FormulaParseRelInfo(_u_pivotCaches._worksheets.Workbook, CellsProcessType.None);
                        }
                        else
                        {
                            relInfo = new FormulaParseRelInfo(sheet, CellsProcessType.None);
                        }
                        relInfo.ResetForPivotSource();
                        // SetSourceData and Refresh run before InitRecords, which reads the
                        // source's Range and returns without building anything when it is null.
                        cacheSource.SetSourceData(sourceData, relInfo);
                        cacheSource.Refresh();
                        _DataSource = cacheSource;
                        // A new CacheDataInRefresh carries the refresh state for this first build
                        // of fields and records.
                        CacheDataInRefresh rite = new CacheDataInRefresh(this);
                        InitRecords(cacheSource, rite);
                    }
                    break;
                case PivotTableSourceType.Consolidation:
                    {
                        // The consolidation source is given the page fields and autoPage flag up
                        // front; InitConsolidation then builds the Row, Column, Value and Page
                        // fields from its range sets.
                        ConsolidationPivotCacheDataSource cacheSource = new ConsolidationPivotCacheDataSource(this, sourceData, pageFields, autoPage);
                        FormulaParseRelInfo relInfo;
                        if (sheet == null)
                        {
                            relInfo = new FormulaParseRelInfo(_u_pivotCaches._worksheets.Workbook, CellsProcessType.None);
                        }
                        else
                        {
                            relInfo = new FormulaParseRelInfo(sheet, CellsProcessType.None);
                        }
                        relInfo.ResetForPivotSource();
                        cacheSource.SetSourceData(sourceData, relInfo);
                        cacheSource.Refresh();
                        _DataSource = cacheSource;
                        InitConsolidation(cacheSource);
                    }
                    break;
                default:
                    throw new ArgumentException("Unsupported PivotTable source type.");
            }

            // Global additional infos are initialised last, after the fields and records exist.
            _additionalInfos = new PivotAdditionalInfos();
            _additionalInfos.InitGlobalInfos(this);
        }

        /// <summary>
        /// Creates a cache with no data source, fields or records; only the owner, the refresh
        /// date, an empty _additionalInfos and the EnableRefresh bit of _sxdbOption are set.
        /// </summary>
        internal PivotCacheImp(PivotCacheCollection pivotCaches)
        {
            _u_pivotCaches = pivotCaches;
            _refreshDateDValue = CellsHelper.GetDoubleFromDateTime(new DateTime(), pivotCaches._worksheets.Workbook.Settings.Date1904);

            _additionalInfos = new PivotAdditionalInfos();
            EnableRefresh = true;
        }

        /// <summary>
        /// For a sheet source, true when its range lies on the given worksheet; for consolidation,
        /// true when any range set's range does. A null range never matches, and other source types
        /// give false.
        /// </summary>
        internal override bool IsInSameSheet(Worksheet sheet)
        {
            switch (_DataSource.Type)
            {
                case PivotTableSourceType.Sheet:
                    {
                        Range range = ((SheetPivotCacheDataSource)_DataSource).Range;
                        return range != null && range.cells.sheet == sheet;
                    }
                case PivotTableSourceType.Consolidation:
                    {
                        ConsolidationPivotCacheDataSource ds = (ConsolidationPivotCacheDataSource)_DataSource;
                        for (int i = 0; i < ds.RangeSets.Length; i++)
                        {
                            Range range = ds.RangeSets[i]._source.Range;
                            if (range != null && range.cells.sheet == sheet)
                            {
                                return true;
                            }
                        }
                    }
                    break;
            }
            return false;
        }


	    /// <summary>
	    /// Makes this cache a copy of source. Scalar settings are assigned directly; OLAP lists,
	    /// cache hierarchies, x14 options, records, fields, calculated items and additional infos
	    /// are rebuilt as new objects filled through their constructors or Copy methods, while
	    /// _keepedRels, _CachedPivotRecordsData and tupleCache are assigned as they are.
	    /// </summary>
	    internal override void Copy(PivotCache source, CopyOptions options)
        {
            this.isExcel2003Compatible = source.isExcel2003Compatible;
            _DataSource = PivotCacheDataSource.Create(this, source.SourceType);
            _DataSource.Copy(source._DataSource, options);
            _sxdbOption = source._sxdbOption;
            // The source Id is reused only when options.IsTotal is set; otherwise this cache keeps
            // the Id it already had.
            if (options.IsTotal)
            {
                this.Id = source.Id;
            }
            // pivotCacheHash is keyed by the source's Id, so a lookup with that Id yields this
            // copy, even when this cache keeps a different Id of its own.
            options.pivotCacheHash[source.Id] = this;


            this.Uri = source.Uri;
            refreshedByWho = source.refreshedByWho;
            _createdVersion = source._createdVersion;
            _refreshedVersion = source._refreshedVersion;
            _minRefreshableVersion = source._minRefreshableVersion;
            this.NumberOfEachBlock = source.NumberOfEachBlock;
            _missingItemsLimit = source._missingItemsLimit;
            _refreshDateDValue = source._refreshDateDValue;
            _CachedPivotRecordsData = source._CachedPivotRecordsData;
            _KeptRecordsCount = source._KeptRecordsCount;
            _uid = source._uid;
            this.tupleCache = source.tupleCache;

            #region OLAP Start

            // Each OLAP list is rebuilt only when the source has one, so a null list stays null
            // here. Measure groups and maps are recreated from their name, caption, measure group
            // and dimension values; KPIs and dimensions go through their copy constructors,
            // calculated members and hierarchies through Copy.
            if (source._olapMeasureGroups != null)
            {
                _olapMeasureGroups = new List<PivotOlapMeasureGroup>();
                foreach (PivotOlapMeasureGroup measureGroup in source._olapMeasureGroups)
                {
                    PivotOlapMeasureGroup newMeasureGroup = new PivotOlapMeasureGroup(measureGroup.name, measureGroup.caption);
                    _olapMeasureGroups.Add(newMeasureGroup);
                }
            }

            if (source._olapMaps != null)
            {
                _olapMaps = new List<PivotOlapMap>();
                foreach (PivotOlapMap map in source._olapMaps)
                {
                    PivotOlapMap newMap = new PivotOlapMap(map.measureGroup, map.dimension);
                    _olapMaps.Add(newMap);
                }
            }
            if (source._olapKpis != null)
            {
                _olapKpis = new List<PivotOlapKpi>();
                foreach (PivotOlapKpi Kpi in source._olapKpis)
                {
                    PivotOlapKpi newKpi = new PivotOlapKpi(Kpi);
                    _olapKpis.Add(newKpi);
                }
            }
            if (source._olapDimensions != null)
            {
                _olapDimensions = new List<PivotOlapDimension>();
                foreach (PivotOlapDimension Dimension in source._olapDimensions)
                {
                    PivotOlapDimension newDimension = new PivotOlapDimension(Dimension);
                    _olapDimensions.Add(newDimension);
                }
            }
            if (source._olapCalculatedMembers != null)
            {
                _olapCalculatedMembers = new List<PivotOlapCalculatedMember>();
                foreach (PivotOlapCalculatedMember calculatedmember in source._olapCalculatedMembers)
                {
                    PivotOlapCalculatedMember newCalculatedmember = new PivotOlapCalculatedMember();
                    newCalculatedmember.Copy(calculatedmember, options);
                    _olapCalculatedMembers.Add(newCalculatedmember);
                }
            }
            if (source._CacheHierarchies != null)
            {
                _CacheHierarchies = new List<PivotCacheHierarchy>();
                foreach (PivotCacheHierarchy cacheHierarchy in source._CacheHierarchies)
                {
                    PivotCacheHierarchy newCacheHierarchy = new PivotCacheHierarchy();
                    newCacheHierarchy.Copy(cacheHierarchy);
                    _CacheHierarchies.Add(newCacheHierarchy);
                }
            }
            #endregion OLAP End

            #region pivotCacheX14 Start
            if (source.X14Options != null)
            {
                X14Options = new PivotCacheX14Options();
                X14Options.Copy(source.X14Options, options, this);
            }

            #endregion pivotCacheX14 End


            _keepedRels = source._keepedRels;

            // Records are copied into a new collection whose owner is this cache rather than the
            // source.
            if (source._PivotCacheRecords != null)
            {
                _PivotCacheRecords = new PivotCacheRecordCollection(this);
                _PivotCacheRecords.Copy(source._PivotCacheRecords);
            }

            _CachedPivotRecordsData = source._CachedPivotRecordsData;

            // Each field is created with this cache as owner and filled from the source field at
            // the same position, so field indexes match the source one for one, which SxName
            // entries and filter indexes rely on.
            if (source._PivotCacheFields != null)
            {
                int size = source._PivotCacheFields.Count;
                _PivotCacheFields = new ArrayList(size);

                for (int i = 0; i < size; i++)
                {
                    PivotCacheField field = new PivotCacheField(this, null, true);
                    field.Copy((PivotCacheField)source._PivotCacheFields[i]);
                    _PivotCacheFields.Add(field);
                }
            }

            // Calculated items are likewise created with this cache as owner and filled through
            // Copy with the same options, keeping their order.
            if (source.PivotFormulas != null)
            {
                int size = source.PivotFormulas.Count;
                this.PivotFormulas = new PivotCalculateItemCollection();

                for (int i = 0; i < size; i++)
                {
                    PivotCalculatedItem calItem = new PivotCalculatedItem(this);
                    calItem.Copy(source.PivotFormulas[i], options);
                    PivotFormulas.Add(calItem);
                }
            }

            if (source._additionalInfos != null)
            {
                this._additionalInfos = new PivotAdditionalInfos();
                this._additionalInfos.Copy(source._additionalInfos);
            }
        }

        /// <summary>
        /// Resolves a field reference in a calculated-field formula to an index in
        /// CurrentCacheField's name list. The text is upper-cased and, when it starts with a quote,
        /// its first and last characters are dropped; names are compared case-insensitively. An
        /// existing entry is reused; otherwise the first cache field with that name gets a new
        /// SxName appended. Example: with two entries listed and 'Sales' naming field 4, SxName(4)
        /// is added and 2 is returned. No matching field gives -1. CurrentCacheField must be set.
        /// </summary>
        internal override int ParseCalculatedField(string formula)
        {
            ArrayList fields = _PivotCacheFields;
            string fieldName = formula.ToUpper();
            if (fieldName != null && fieldName[0] == '\'')
            {
                fieldName = fieldName.Substring(1, fieldName.Length - 2);
            }
            List<SxName> names = CurrentCacheField._sxNames;
            int nameIndex = -1;
            for (int i = 0; i < names.Count; i++)
            {
                SxName sxName = names[i];
                if (((PivotCacheField)fields[sxName.Field])._name.ToUpper().Equals(fieldName))
                {
                    nameIndex = i;
                    break;
                }
            }
            if (nameIndex == -1)
            {
                for (int k = 0; k < fields.Count; k++)
                {
                    if (((PivotCacheField)fields[k])._name.ToUpper().Equals(fieldName))
                    {
                        nameIndex = names.Count;
                        names.Add(new SxName(k));
                        break;
                    }
                }
            }
            return nameIndex;
        }
		
        internal override void AddCalculatedField(string name, string formula)
        {
            // After the call this holds the position of an existing field whose name matched, or
            // -1 when a new calculated field was added.
            modifyCalculatedFieldIndex = -1;
            for (int i = 0; i < _PivotCacheFields.Count; i++)
            {
                PivotCacheField field = (PivotCacheField)_PivotCacheFields[i];
                // Names are compared exactly, with case. A null or empty formula leaves the
                // existing field untouched, and an unchanged formula is not parsed again.
                if (field._name != null && field._name == name)
                {
                    if (!string.IsNullOrEmpty(formula))
                    {
                        if (!formula.Equals(field._formula))
                        {
                            field._formula = formula;
                            FormulaParseRelInfo relInfo1 = new FormulaParseRelInfo(_u_pivotCaches._worksheets.Workbook, CellsProcessType.None);
                            relInfo1.SetOwner(this);
                            field._binaryFormula = relInfo1.Parse(formula, true);
                        }
                    }
                    modifyCalculatedFieldIndex = i;
                    return;
                }
            }

            // The new field is appended and made CurrentCacheField before Parse runs;
            // ParseCalculatedField, GetSxNameFormula and ToSxNameFormula all read the name list of
            // whichever field is current.
            PivotCacheField calculatedField = new PivotCacheField(this, name, formula);
            _PivotCacheFields.Add(calculatedField);
            CurrentCacheField = calculatedField;
            FormulaParseRelInfo relInfo = new FormulaParseRelInfo(_u_pivotCaches._worksheets.Workbook, CellsProcessType.None);
            relInfo.SetOwner(this);
            calculatedField._binaryFormula = relInfo.Parse(formula, true);

            // Every pivot table built on this cache gets the new field as a base field, and any
            // other calculated field of the cache that the table lacks by name is added as well,
            // so each table ends up with all of the cache's calculated fields.
            foreach (Worksheet sheet in _u_pivotCaches._worksheets)
            {
                if (!sheet.HasPivotTable)
                {
                    continue;
                }
                for (int m = 0; m < sheet.m_PivotTables.Count; m++)
                {
                    if (sheet.m_PivotTables[m]._pivotCache == this)
                    {
                        sheet.m_PivotTables[m].BaseFields.AddBasedCalculatedField(calculatedField);
                        for (int i = 0; i < _PivotCacheFields.Count; i++)
                        {
                            PivotCacheField field = (PivotCacheField)_PivotCacheFields[i];
                            if (field.IsCalculated && field != calculatedField && sheet.m_PivotTables[m].BaseFields.GetFieldFromName(field._name) == null)
                            {
                                sheet.m_PivotTables[m].BaseFields.AddBasedCalculatedField(field);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Position of this cache in the owning collection, found by reference comparison, or -1
        /// when it is not in the collection.
        /// </summary>
        internal override int Index
        {
            get
            {
                for (int i = 0; i < _u_pivotCaches.Count; i++)
                {
                    if (_u_pivotCaches[i] == this) return i;
                }
                return -1;
            }
        }

        /// <summary>
        /// Sets a field's content-type flags from its shared items without clearing earlier flags.
        /// A number counts as an int only when its magnitude is below int.MaxValue and it has no
        /// fraction: 7.0 sets ContainsInts, while 2.5 and 3e9 set ContainsDoubles. Item types other
        /// than the six listed leave the flags unchanged.
        /// </summary>
        internal override void InitPivotCacheField(int index)
        {
            PivotCacheField cacheField = (PivotCacheField)_PivotCacheFields[index];
            for (int j = 0; j < cacheField._data.Count; j++)
            {
                SharedItem item = cacheField._data[j];
                switch (item.ItemType)
                {
                    case SharedItemType.NumberValue:
                        {
                            double d = item.DoubleValue;
                            if (Math.Abs(d) < int.MaxValue && (int)d == d)
                            {
                                cacheField.ContainsInts = true;
                            }
                            else
                            {
                                cacheField.ContainsDoubles = true;
                            }
                        }
                        break;
                    case SharedItemType.BooleanValue:
                        cacheField.ContainsBooleans = true;
                        break;
                    case SharedItemType.StringValue:
                        cacheField.ContainsStrings = true;
                        break;
                    case SharedItemType.ErrorValue:
                        cacheField.ContainsErrors = true;
                        break;
                    case SharedItemType.BlankValue:
                        cacheField.ContainsBlanks = true;
                        break;
                    case SharedItemType.DateTimeValue:
                        cacheField.ContainsDates = true;
                        break;
                }
            }
        }


        /// <summary>
        /// Row and column insertions are passed unchanged to the data source, which owns the range
        /// references.
        /// </summary>
        internal override void InsertRowsInSmart(int rowIndex, int totalRows, Worksheet sheet)
        {
            _DataSource.InsertRowsInSmart(rowIndex, totalRows, sheet);
        }

        internal override void InsertRows(int rowIndex, int totalRows, Worksheet sheet)
        {
            _DataSource.InsertRows(rowIndex, totalRows, sheet);
        }

        internal override void InsertColumns(int colIndex, int totalColumns, Worksheet sheet)
        {
            _DataSource.InsertColumns(colIndex, totalColumns, sheet);
        }

        /// <summary>
        /// Text used for a field with no name, taken from the workbook's globalization settings.
        /// </summary>
        private string GetBlankValue()
        {
            GlobalizationSettings settings = _u_pivotCaches._worksheets.Workbook.Settings.GlobalizationSettings;

            return settings.GetEmptyDataName();
        }

        /// <summary>
        /// Returns the field name for entry nameIndex of CurrentCacheField's name list, wrapped in
        /// quotes when FormulaHelper.NeedPivotQuote asks for it, or an empty string when no field
        /// is current. A null field name is replaced by the blank-value text. Embedded quotes are
        /// not doubled here, unlike ToSxNameFormula.
        /// </summary>
        internal override string GetSxNameFormula(int nameIndex)
        {
            if (CurrentCacheField == null)
            {
                return "";
            }
            List<SxName> names = CurrentCacheField._sxNames;
            SxName sxName = (SxName)names[nameIndex];
            PivotCacheField name = (PivotCacheField)_PivotCacheFields[sxName.Field];
            string s = name._name;
            string name2 = "";
            if (s == null)
            {
                name2 = GetBlankValue();
            }
            else
            {
                name2 = s;
            }

            if (FormulaHelper.NeedPivotQuote(name2))
            {
                name2 = "'" + name2 + "'";
            }

            return name2;
        }

        /// <summary>
        /// Appends the same name to sb, writing #NAME? when the entry's field is 65535 and nothing
        /// when no field is current. When quoting is needed, each embedded quote is doubled, so a
        /// name a'b is written as 'a''b'.
        /// </summary>
        internal override void ToSxNameFormula(StringBuilder sb, int nameIndex)
        {
            if (CurrentCacheField == null)
            {
                return;
            }

            List<SxName> names = CurrentCacheField._sxNames;
            SxName sxName = (SxName)names[nameIndex];
            if (sxName.Field == 65535)
            {
                sb.Append("#NAME?");
            }
            else
            {
                PivotCacheField name = (PivotCacheField)_PivotCacheFields[sxName.Field];
                string s = name._name;
                string name2 = "";
                if (s == null)
                {
                    name2 = GetBlankValue();
                }
                else
                {
                    name2 = s;
                }

                if (FormulaNodeStringUtil.NeedPivotQuote(name2))
                {
                    sb.Append('\'');
                    #region handle escape char "'"
                    sb.Append(name2.Replace("'", "''"));
                    #endregion
                    sb.Append('\'');
                }
                else
                {
                    sb.Append(name2);
                }
            }
        }

        /// <summary>
        /// Adds to calList, in field order, each field that has a formula or is flagged
        /// IsCalculated; calList is not cleared first.
        /// </summary>
        internal override void GetCalculateFields(ArrayList calList)
        {
            for (int k = 0; k < _PivotCacheFields.Count; k++)
            {
                PivotCacheField calculated = (PivotCacheField)_PivotCacheFields[k];
                if (calculated._formula != null || calculated.IsCalculated)
                {
                    calList.Add(calculated);
                }
            }
        }

        /// <summary>
        /// Mark the fields are show all items
        /// </summary>
        private bool[] IsShownAllData()
        {
            // One flag per source field position: true when any pivot table using this cache shows
            // all items on the base field at that position. Each table is checked only up to the
            // smaller of this array's length and its base field count, so positions past
            // NumberOfBaseFields are never set.
            int m_FieldCounts = NumberOfBaseFields;
            bool[] isShownAll = new bool[m_FieldCounts];
            foreach (Worksheet sheet in _u_pivotCaches._worksheets)
            {
                if (!sheet.HasPivotTable)
                {
                    continue;
                }
                foreach (Aspose.Cells.Pivot.PivotTable pivotTable in sheet.m_PivotTables)
                {
                    if (pivotTable._pivotCache == this)
                    {
                        int len = isShownAll.Length < pivotTable.BaseFields.Count ? isShownAll.Length : pivotTable.BaseFields.Count;
                        for (int i = 0; i < len; i++)
                        {
                            PivotField pivotField = pivotTable.BaseFields[i];
                            if (pivotField.ShowAllItems)
                            {
                                isShownAll[i] = true;
                            }
                        }
                    }
                }
            }
            return isShownAll;
        }

        /// <summary>
        /// Carries items of the old field that the refreshed data no longer produced into the new
        /// field's item list. Calculated items are always carried; other items depend on the
        /// refresh option, show-all-items, grouping and the missing-item limit. Nothing happens
        /// when either field has no item list, or when the old list is empty.
        /// </summary>
        private void AddOldMissedAndCalculateItems(PivotCacheField oldCacheField, PivotCacheField newCacheField, System.Collections.Hashtable hashtable, int nullIndex, CacheDataInRefresh cacheDataInRefresh, bool showAllData)
        {
            if (oldCacheField._data == null || oldCacheField._data.Count == 0)
            {
                return;
            }

            if (newCacheField._data == null)
            {
                return;
            }


            // Despite its name, this local refers to the new field's item list, so every add and
            // removal below affects newCacheField.
            SharedItemCollection oldCacheField_data = newCacheField._data;

            // A field holds at most 65534 items here; a _missingItemsLimit of -1 means no limit of
            // its own, so 65535 is used instead.
            int maxItemsInCacheField = 65534;
            int maxMissedItems = _missingItemsLimit;
            if (maxMissedItems == -1) maxMissedItems = 65535;
            int addedMissedItem = 0;

            for (int k = 0; k < oldCacheField._data.Count; k++)
            {
                SharedItem oldsharedItem = (SharedItem)oldCacheField._data[k];
                // When the new list is full, the last item that is not calculated is removed if it
                // is marked unused; if that item is in use, the method returns and no further old
                // items are carried. Text options are copied from the old field when it contains
                // text.
                if (oldsharedItem._isCalculated)
                {
                    if (oldCacheField_data.Count >= maxItemsInCacheField)
                    {
                        for (int l = oldCacheField_data.Count - 1; l >= 0; l--)
                        {
                            SharedItem currentsharedItem = (SharedItem)oldCacheField_data[l];
                            if (currentsharedItem._isCalculated)
                            {
                                continue;
                            }
                            else
                            {
                                if (!currentsharedItem._unUsed)
                                {
                                    return;
                                }
                                oldCacheField_data.RemoveAt(l);
                                break;
                            }
                        }
                    }
                    newCacheField._data.AddRead(oldsharedItem);
                    if (oldCacheField.ContainsText)
                    {
                        newCacheField.CopyTextOptions(oldCacheField);
                    }
                    continue;
                }
                // Non-calculated items are skipped once the list is full or when the old field is
                // grouped.
                if (oldCacheField_data.Count >= maxItemsInCacheField)
                {
                    continue;
                }
                if (oldCacheField._group != null)
                {
                    continue;
                }
                // flag true means drop the old item. Default with show-all-items keeps it; All
                // keeps it; Default otherwise keeps only items not marked unused; None and any
                // other value drop it.
                bool flag = true;
                if (cacheDataInRefresh.RefreshOption.ReserveMissingPivotItemType == ReserveMissingPivotItemType.Default && showAllData)
                {
                    flag = false;
                }
                else
                {
                    switch (cacheDataInRefresh.RefreshOption.ReserveMissingPivotItemType)
                    {
                        case ReserveMissingPivotItemType.All: flag = false; break;
                        case ReserveMissingPivotItemType.Default:
                            if (oldsharedItem._unUsed)
                            {
                                flag = true;
                            }
                            else
                                flag = false;
                            break;
                        case ReserveMissingPivotItemType.None: flag = true; break;
                        default: flag = true; break;
                    }
                }
                if (flag)
                {
                    continue;
                }

                // A null key is treated as a blank: it is added, marked unused, only when
                // nullIndex is -1, and ContainsBlanks is set. A non-null key absent from the
                // gathered table is an item the new data lacks; it is added as unused and the
                // matching type flag is set, until maxMissedItems have been added. Example: with a
                // limit of 2 and three missing items, only the first two are carried.
                object key = PivotCacheRecordCollection.GetKey((SharedItem)oldCacheField._data[k]);
                if (key == null)
                {
                    if (nullIndex == -1)
                    {
                        oldsharedItem._unUsed = true;
                        oldCacheField_data.AddRead(oldsharedItem);
                        newCacheField.ContainsBlanks = true;
                    }
                }
                else if (hashtable[key] == null)
                {
                    if (addedMissedItem >= maxMissedItems)
                    {
                        continue;
                    }
                    addedMissedItem++;
                    oldsharedItem._unUsed = true;
                    oldCacheField_data.AddRead(oldsharedItem);
                    switch (oldsharedItem.ItemType)
                    {
                        case SharedItemType.StringValue: newCacheField.ContainsStrings = true; break;
                        case SharedItemType.NumberValue:
                            if (oldsharedItem.IsInt)
                            {
                                newCacheField.ContainsInts = true;
                            }
                            else
                            {
                                newCacheField.ContainsDoubles = true;
                            }
                            break;
                        case SharedItemType.BooleanValue: newCacheField.ContainsBooleans = true; break;
                        case SharedItemType.ErrorValue: newCacheField.ContainsErrors = true; break;
                        case SharedItemType.DateTimeValue: newCacheField.ContainsDates = true; break;
                    }
                }
            }
        }

        /// <summary>
        /// Each calculated field's SxName entries still hold positions in the kept field list; each
        /// is replaced by the position of the same-named field in the current list, or left as is
        /// when no match or list exists. Example: an entry pointing to kept field 3 named Price,
        /// now at position 1, becomes 1.
        /// </summary>
        internal override void RefreshCalculateFields(CacheDataInRefresh cacheDataInRefresh)
        {
            ArrayList calFields = new ArrayList();
            if (this._PivotCacheFields != null)
            {
                GetCalculateFields(calFields);
            }
            int length = calFields.Count;
            SxName sxName;
            for (int i = 0; i < length; i++)
            {
                PivotCacheField calculatedField = (PivotCacheField)calFields[i];
                List<SxName> names = calculatedField._sxNames;
                if (names != null)
                {
                    for (int j = 0, size = names.Count; j < size; j++)
                    {
                        sxName = (SxName)names[j];
                        sxName.Field = FindCurrentCacheFieldIndex(sxName.Field, cacheDataInRefresh.keptPivotCacheFields, _PivotCacheFields);
                    }
                }
            }
        }

        /// <summary>
        /// The name comparison is case-sensitive and the first match wins; an index outside the
        /// kept list is returned unchanged.
        /// </summary>
        private ushort FindCurrentCacheFieldIndex(ushort originPosIndex, ArrayList originData, ArrayList currentData)
        {
            if (originData == null || originPosIndex >= originData.Count || currentData == null)
            {
                return originPosIndex;
            }
            PivotCacheField cacheField = (PivotCacheField)originData[originPosIndex];
            int size = currentData.Count;
            PivotCacheField currentField = null;
            for (int i = 0; i < size; i++)
            {
                currentField = (PivotCacheField)currentData[i];
                if (currentField._name.Equals(cacheField._name))
                {
                    return (ushort)i;
                }
            }
            return originPosIndex;
        }

        /// <summary>
        /// Remaps the item indexes in each calculated item's filters from the kept field items to
        /// the current ones, then sets the formula again. Nothing happens when there are no
        /// calculated items.
        /// </summary>
        internal override void RefreshCalculateItems(CacheDataInRefresh cacheDataInRefresh)
        {
            if (this.PivotFormulas == null)
            {
                return;
            }
            int length = this.PivotFormulas.Count;
            PivotCalculatedItem calculationItem = null;

            PivotAreaFilterCollection filters = null;
            PivotAreaFilter filter = null;
            int len1 = 0;
            IntArrayList indexArray = null;
            int len2 = 0;
            int newPosIndex;
            for (int i = 0; i < length; i++)
            {
                calculationItem = this.PivotFormulas[i];
                // An item with no rule or no filters is given its formula again with field index 0
                // and needs no remapping.
                if (calculationItem.SxRule == null || calculationItem.SxRule._filters == null || calculationItem.SxRule._filters.Count == 0)
                {
                    calculationItem.SetFormula(0, calculationItem.Formula);
                    continue;
                }
                filters = calculationItem.SxRule._filters;
                len1 = filters.Count;
                for (int j = 0; j < len1; j++)
                {
                    filter = filters[j];
                    indexArray = filter.ItemIndexes;
                    len2 = indexArray.Count;
                    for (int k = 0; k < len2; k++)
                    {
                        // Each filter index points into the kept field's items at the filter's
                        // base field position; it is mapped to the index of an equal item (IsSame)
                        // in the current field at the same position. When no equal item exists, or
                        // no kept field list exists, the old index stays. Example: old index 2
                        // holding East, now at position 0, becomes 0.
                        PivotCacheField keptPivotCacheField = cacheDataInRefresh.keptPivotCacheFields == null ? null : (PivotCacheField)cacheDataInRefresh.keptPivotCacheFields[filter.BaseFieldIndex];
                        newPosIndex = FindCurrentPosIndex(indexArray[k], keptPivotCacheField == null ? null : keptPivotCacheField._data, ((PivotCacheField)_PivotCacheFields[filter.BaseFieldIndex])._data);
                        if (newPosIndex == -1)
                        {
                            continue;
                        }
                        indexArray[k] = newPosIndex;
                    }
                    // The formula is set once per item, with the base field of the first filter,
                    // right after that filter's indexes are remapped.
                    if (j == 0) calculationItem.SetFormula(filter.BaseFieldIndex, calculationItem.Formula);
                }
            }
        }

        /// <summary>
        /// Returns -1 when the old index is out of range, either list is null, or no current item
        /// is equal; otherwise the first equal position.
        /// </summary>
        private int FindCurrentPosIndex(int originPosIndex, SharedItemCollection originData, SharedItemCollection currentData)
        {
            if (originData == null || originPosIndex >= originData.Count || currentData == null)
            {
                return -1;
            }
            SharedItem itemToFind = (SharedItem)originData[originPosIndex];
            int size = currentData.Count;
            SharedItem currentField = null;
            for (int i = 0; i < size; i++)
            {
                currentField = (SharedItem)currentData[i];
                if (currentField.IsSame(itemToFind))
                {
                    return i;
                }
            }
            return -1;
        }


        /// <summary>
        /// Stamps the refresh date with the current time and clears kept raw record data, so
        /// RecordCount falls back to the records built now. Then the cache is rebuilt by source
        /// type; other source types only get the new date.
        /// </summary>
        internal override void InitRecords(CacheDataInRefresh cacheDataInRefresh)
        {
            _refreshDateDValue = CellsHelper.GetDoubleFromDateTime(DateTime.Now, _u_pivotCaches._worksheets.Workbook.Settings.Date1904);
            _CachedPivotRecordsData = null;

            switch (_DataSource.Type)
            {
                case PivotTableSourceType.Sheet:
                    InitRecords((SheetPivotCacheDataSource)_DataSource, cacheDataInRefresh);
                    break;
                case PivotTableSourceType.Consolidation:
                    InitConsolidation((ConsolidationPivotCacheDataSource)_DataSource);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds fields and records from a sheet range whose first row holds field names. The
        /// previous field list is handed to cacheDataInRefresh before a new one is created, and
        /// CopyOldCacheFields merges it back at the end. Returns without change when the source has
        /// no range.
        /// </summary>
        private void InitRecords(SheetPivotCacheDataSource source, CacheDataInRefresh cacheDataInRefresh)
        {
            Range range = ((SheetPivotCacheDataSource)source).Range;

            if (range == null)
            {
                return;
            }

            Cells cells = range.cells;

            WorkbookSettings settings = _u_pivotCaches._worksheets.Workbook.Settings;

            string s_protectedValueName =
                settings.GlobalizationSettings.PivotSettings.GetTextOfProtectedName("Values");


            int firstRow = range.FirstRow;
            int firstColumn = range.FirstColumn;

            int colCount = range.ColumnCount;

            // reset the pivot cache fields
            int endColumn = firstColumn + range.ColumnCount - 1;
            ArrayList oldSxFDBList = this._PivotCacheFields;
            cacheDataInRefresh.SetPivotCacheFields(oldSxFDBList);
            _PivotCacheFields = new ArrayList(range.ColumnCount);

            // The last record row is clipped to one past the sheet's last data row, and at least
            // one record row is kept. Example: range rows 0 to 9 with MaxDataRow 5 give endRow 6
            // and 6 records; a range holding only the header row gives endRow FirstRow + 1 and 1
            // record.
            int endRow = range.FirstRow + range.RowCount - 1;
            endRow = Math.Min(cells.MaxDataRow + 1, endRow);
            if (!(endRow > range.FirstRow))
            {
                endRow = range.FirstRow + 1;
            }
            int totalCacheRecordsCount = endRow - range.FirstRow;

            _PivotCacheRecords = new PivotCacheRecordCollection(this, totalCacheRecordsCount, colCount);

            Cell cell = null;

            Hashtable uniqueCacheFieldNames = new Hashtable();
            // The protected text for values is reserved first, so a header using it is renamed
            // like a duplicate.
            uniqueCacheFieldNames.Add(s_protectedValueName.ToLower(), -1);

            Row rowObj = cells.Rows[firstRow];

            /* Keep track of the next row number that should be encountered. */
            int nodesRow;
            bool firstRecord;

            CellData cellData1 = new CellData();
            CellData cellData = cellData1;
            CellData cellDataTem = new CellData();

            // Field names come from the header cells; an empty header becomes Column plus its
            // zero-based offset, and a name already used, compared case-insensitively, gets the
            // smallest free suffix from 2. Example: headers Name, name and an empty cell give
            // Name, name2 and Column2.
            for (int i = 0; i < range.ColumnCount; i++)
            {
                cell = rowObj.GetCell(i + firstColumn, true);

                string name = cell == null ? null : cell.InnerGetStringValue;
                if (string.IsNullOrEmpty(name))
                {
                    name = "Column" + PalFormatter.IntToStr(i);
                }
                string value = name.ToLower();
                if (uniqueCacheFieldNames.Contains(value))
                {
                    int k = 2;
                    while (uniqueCacheFieldNames.Contains(value + PalFormatter.IntToStr(k)))
                    {
                        k++;
                    }
                    name = name + k;
                    value = value + PalFormatter.IntToStr(k);
                }
                uniqueCacheFieldNames.Add(value, i);
                // non calculated, dummy field, add a field for each col in range

                _PivotCacheFields.Add(new PivotCacheField(this, name, false));
            }
            // nodesRow tracks the last row seen so gaps between enumerated rows can be detected;
            // firstRow then moves past the header, so record 0 is the first data row.
            nodesRow = firstRow;
            firstRecord = true;
            // starts at one row below the header.

            firstRow++;

            AbstractRow rowData;
            RowProperties rp;
            RowProperties ref_rp = new RowProperties();

            // Only rows present in storage are enumerated; rows it skips show up as gaps in the
            // nodesRow check.
            RowEnumerator iter1 = cells.Rows.CellsAccessor.GetRowEnumerator(firstRow, endRow, false);

            while (iter1.MoveNext())
            {
                rowData = iter1.CurrentRowData;

                rp = rowData.ToRowProperties(ref_rp, 15);

                // A jump of more than one row since the last visited row means empty rows inside
                // the range, so every field is marked as containing blanks. Example: rows 4 then 7
                // trigger it; rows 4 then 5 do not.
                if (firstRecord && nodesRow + 1 < rp.RowIndex)
                {
                    UpdateBlankRowInfo();
                    firstRecord = true;
                }
                nodesRow = rp.RowIndex;

                IPositionEnumerator iterator = rowData.GetPositionEnumeratorBetweenId(firstColumn, endColumn);
                if (iterator == null)
                {
                    if (firstRecord && nodesRow + 1 < rp.RowIndex)
                    {
                        UpdateBlankRowInfo();
                        firstRecord = true;
                    }
                    continue;
                }

                // The record slot comes from the row's offset below the header, so the first data
                // row maps to record 0.
                PivotRecordSharedItem[] cachedRecord = PivotCacheRecords[rp.RowIndex - firstRow];
                // lastCol starts just left of the range so a missing first cell counts as a gap.
                // Example: range columns 2 to 5 with cells at 2 and 4 marks field 1 blank when
                // column 4 is reached and field 3 after the loop.
                int lastCol = firstColumn - 1;
                while (true)
                {
                    int pos = iterator.MoveNext();
                    if (pos < 0)
                    {
                        break;
                    }
                    // The enumerator returns a negative position when the row has no more cells in
                    // the column span.
                    cellData = rowData.ToCellData(pos, cellData1, 7);

                    int col = cellData.Column;
                    int index = col - firstColumn;

                    if ((lastCol + 1) < col)
                    {
                        UpdateBlankInfo(cachedRecord, firstColumn, lastCol + 1, col);
                    }
                    UpdateFieldInfo(cells, rowData, cellData, (PivotCacheField)_PivotCacheFields[index], index, cachedRecord);
                    lastCol = col;
                }
                if (lastCol < endColumn)
                {
                    UpdateBlankInfo(cachedRecord, firstColumn, lastCol + 1, endColumn + 1);
                }
            }
            // Empty rows after the last stored row also mark every field as containing blanks.
            if (firstRecord && nodesRow < endRow)
            {
                UpdateBlankRowInfo();
            }
            // Old fields are merged only after all new fields and records exist, because merging
            // gathers unique items from the new records.
            CopyOldCacheFields(cacheDataInRefresh);
        }

        /// <summary>
        /// During InitRecords the list holds only the new source fields, so only they get
        /// ContainsBlanks here.
        /// </summary>
        private void UpdateBlankRowInfo()
        {
            foreach (PivotCacheField field in _PivotCacheFields)
            {
                field.ContainsBlanks = true;
            }
        }

        /// <summary>
        /// Marks the fields for sheet columns start to end - 1, shifted by the range's first
        /// column, as containing blanks; the record slots themselves are not written.
        /// </summary>
        private void UpdateBlankInfo(PivotRecordSharedItem[] rowRecord, int column, int start, int end)
        {

            for (int i = start; i < end; i++)
            {
                PivotCacheField cacheField = (PivotCacheField)_PivotCacheFields[i - column];
                cacheField.ContainsBlanks = true;
            }
        }

        /// <summary>
        /// Merges the kept fields into the freshly built list: appends calculated and empty grouped
        /// fields, decides whether the cache layout changed, carries old items, groups and number
        /// formats over by name, and remaps or drops group links whose base data changed.
        /// </summary>
        private void CopyOldCacheFields(CacheDataInRefresh cacheDataInRefresh)
        {
            ArrayList oldCacheFields = cacheDataInRefresh.keptPivotCacheFields;
            int length1 = _PivotCacheFields.Count;
            // Old fields are appended after the new source fields only when they carry a formula
            // or are calculated, or when they have a group and no items (a null or empty list);
            // every other old field is dropped, since a new source field replaces it.
            for (int k = 0; k < oldCacheFields.Count; k++)
            {
                PivotCacheField cacheField = (PivotCacheField)oldCacheFields[k];
                if (cacheField._formula == null && !cacheField.IsCalculated)
                {
                    if (cacheField._data == null || cacheField._data.Count != 0 || cacheField._group == null)
                        if ((cacheField._data != null || cacheField._group == null))
                        {
                            continue;
                        }
                }
                _PivotCacheFields.Add(cacheField);
            }
            // RemovedGroupBaseField has one slot per field after the appends. The cache counts as
            // modified when the field count changed, or below when a non-calculated field's name
            // differs from the kept field at the same position.
            cacheDataInRefresh.RemovedGroupBaseField = new bool[_PivotCacheFields.Count];
            cacheDataInRefresh._isCacheModified = _PivotCacheFields.Count != oldCacheFields.Count;
            bool[] isShownAll = null;
            for (int i = 0; i < _PivotCacheFields.Count; i++)
            {
                PivotCacheField currentCacheField = (PivotCacheField)_PivotCacheFields[i];
                if (!cacheDataInRefresh._isCacheModified)
                {
                    if (currentCacheField != null && oldCacheFields != null && !currentCacheField.IsCalculated && i < oldCacheFields.Count)
                    {
                        PivotCacheField temField = (PivotCacheField)oldCacheFields[i];
                        if (currentCacheField._name != temField._name)
                        {
                            cacheDataInRefresh._isCacheModified = true;
                        }
                    }
                }
                // The old counterpart is found by name through OldCacheFieldMap, not by position.
                object indexObj = cacheDataInRefresh.OldCacheFieldMap[currentCacheField._name];
                PivotCacheField oldCacheField = null;
                int index = 0;
                if (indexObj != null)
                {
                    index = (int)indexObj;
                    oldCacheField = (PivotCacheField)oldCacheFields[index];
                }
                if (oldCacheField != null)
                {
                    if (oldCacheField._data != null && oldCacheField._data.Count > 0)
                    {
                        int[] containsNullData = new int[2];
                        // Unique values of the new records are gathered for this field; a field
                        // with no items that cannot gather marks the cache modified. Otherwise old
                        // missing and calculated items are merged, using the show-all-items flag
                        // for this position, but only for positions that existed in the kept list.
                        Hashtable hashtable = PivotCacheRecords.GatherUniqueItems(currentCacheField, containsNullData);
                        if (currentCacheField._data == null && !currentCacheField.CanGather)
                        {
                            cacheDataInRefresh._isCacheModified = true;
                        }
                        else
                        {
                            if (oldCacheFields != null && i < oldCacheFields.Count)
                            {
                                if (isShownAll == null)
                                {
                                    isShownAll = this.IsShownAllData();
                                }
                                AddOldMissedAndCalculateItems(oldCacheField, currentCacheField, hashtable, containsNullData[1], cacheDataInRefresh, i < isShownAll.Length ? isShownAll[i] : false);
                            }
                        }
                    }
                    // Group and number format always follow the old field of the same name.
                    currentCacheField._group = oldCacheField._group;
                    currentCacheField._numFmtId = oldCacheField._numFmtId;
                }
                if (currentCacheField._group != null)
                {
                    // Fields below length1 came from the source range: their base index becomes
                    // their own position unless it is -1, and a parent index is remapped through
                    // the parent's name.
                    if (i < length1)
                    {
                        if (currentCacheField._group._baseIndex != -1) currentCacheField._group._baseIndex = i;
                        int parentIndex = currentCacheField._group._parentIndex;
                        if (parentIndex != -1 && parentIndex < oldCacheFields.Count)
                        {
                            string parName = ((PivotCacheField)oldCacheFields[parentIndex])._name;
                            int newIndex = GetFieldIndex(parName);
                            if (newIndex != -1)
                            {
                                currentCacheField._group._parentIndex = newIndex;
                            }
                        }
                        // For a ByParent group the type check uses the first group field built on
                        // this one, and is skipped when there is none.
                        PivotCacheField firstField = currentCacheField;
                        if (currentCacheField._group.GroupType == CacheFieldGroupType.ByParent)
                        {
                            PivotCacheField[] fields = currentCacheField.GetAllGroupFieldBasedOnThis();
                            if (fields != null && fields.Length > 0)
                            {
                                firstField = fields[0];
                            }
                            else firstField = null;
                        }
                        // A range group stays only while the field holds just dates (for a date
                        // range) or just numbers, blanks allowed. Otherwise the group is dropped
                        // and the position flagged, so appended fields based on it are removed
                        // below.
                        if (currentCacheField._data != null && firstField != null && firstField._group.GroupType == CacheFieldGroupType.RangeGroup)
                        {
                            if (firstField._group.IsDateRangeGroup)
                            {
                                if (!currentCacheField.OnlyDateWithBlank)
                                {
                                    currentCacheField._group = null;
                                    cacheDataInRefresh.RemoveGroup = true;
                                    cacheDataInRefresh.RemovedGroupBaseField[i] = true;
                                }
                            }
                            else
                            {
                                if (!currentCacheField.OnlyNumberWithBlank)
                                {
                                    currentCacheField._group = null;
                                    cacheDataInRefresh.RemoveGroup = true;
                                    cacheDataInRefresh.RemovedGroupBaseField[i] = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Appended fields whose base lost its range group are removed, and i steps
                        // back so the field shifted into this slot is handled too.
                        int baseIndex = currentCacheField._group._baseIndex;
                        if (cacheDataInRefresh.RemoveGroup && baseIndex >= 0 && baseIndex < cacheDataInRefresh.RemovedGroupBaseField.Length && cacheDataInRefresh.RemovedGroupBaseField[baseIndex])
                        {
                            _PivotCacheFields.RemoveAt(i);
                            i--;
                        }
                        else
                        {
                            // The base index still refers to the kept list, so it is remapped
                            // through the base field's name; it stays unchanged when the name is
                            // not found.
                            if (baseIndex >= 0 && baseIndex < oldCacheFields.Count)
                            {
                                string parName = ((PivotCacheField)oldCacheFields[baseIndex])._name;
                                int newIndex = GetFieldIndex(parName);
                                if (newIndex != -1)
                                {
                                    currentCacheField._group._baseIndex = newIndex;
                                }
                            }

                            PivotCacheField baseField = (PivotCacheField)_PivotCacheFields[currentCacheField._group._baseIndex];
                            // When a discrete group's list length no longer matches the base
                            // field's item count, the list is padded or cut. Padding appends 0, 1,
                            // and so on for the missing count: a base with 5 items and a list of 3
                            // gains 0 and 1. A longer list is cut to the base count.
                            if (currentCacheField._group._discretePr != null && baseField._data.Count != currentCacheField._group._discretePr.Count)
                            {
                                int baseFieldDataCount = baseField._data.Count;
                                IntArrayList discretePr = currentCacheField._group._discretePr;
                                int discretePrCount = discretePr.Count;
                                if (baseFieldDataCount > discretePr.Count)
                                {
                                    for (int ii = 0; ii < baseFieldDataCount - discretePrCount; ii++)
                                    {
                                        discretePr.Add(ii);
                                    }
                                }
                                else if (baseFieldDataCount < discretePr.Count)
                                {
                                    discretePr.RemoveAt(baseFieldDataCount, discretePr.Count - baseFieldDataCount);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches from the end, so with duplicate names the last position is returned; -1 when
        /// absent. The comparison is case-sensitive.
        /// </summary>
        private int GetFieldIndex(string parName)
        {
            for (int i = _PivotCacheFields.Count - 1; i >= 0; i--)
            {
                if (parName.Equals(((PivotCacheField)_PivotCacheFields[i])._name))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds the items of page field index from the page item ids of all range sets: each
        /// distinct id becomes a string item in ascending id order, and a blank item is appended
        /// when any range set has id -1.
        /// </summary>
        private void InitSxFDBPageData(ConsolidationPivotCacheDataSource cs, int index, PivotCacheField record, PivotCacheField oldSxFDB)
        {

            bool allBlank = true;
            Hashtable uniqueCacheItems = new Hashtable();
            SharedItemCollection data = new SharedItemCollection();
            int newNumber = 0;
            int[] ids = new int[cs.RangeSets.Length];
            for (int i = 0; i < cs.RangeSets.Length; i++)
            {
                ids[i] = cs.RangeSets[i]._sxTBPG[index];
            }
            //sort
            int t;

            // Sorts the ids ascending with a bubble pass that stops once a pass makes no swap, so
            // -1 ids come first and equal ids become neighbours.
            bool hasChange;
            t = 0;
            hasChange = false;
            for (int num = 0; num < ids.Length; num++)
            {
                hasChange = false;
                for (int i = ids.Length - 2; i >= num; i--)
                {
                    if (ids[i + 1] < ids[i])
                    {
                        t = ids[i + 1];
                        ids[i + 1] = ids[i];
                        ids[i] = t;
                        hasChange = true;
                    }
                }
                if (!hasChange)
                {
                    break;
                }
            }
            // Example: ids 2, -1, 0, 2 sort to -1, 0, 2, 2; -1 clears allBlank, items 0 and 2 are
            // added as strings, the second 2 is skipped, and a blank item is appended last, giving
            // 3 items.
            for (int i = 0; i < ids.Length; i++)
            {
                int id = ids[i];
                if (id == -1)
                {
                    if (allBlank)
                    {
                        allBlank = false;
                    }
                    continue;
                }
                int j;
                for (j = 0; j < i; j++)
                {
                    if (id == ids[j])
                    {
                        break;
                    }
                }
                if (j == i)
                {
                    uniqueCacheItems.Add(cs.PageItems[index][id], newNumber++);
                    data.AddString(cs.PageItems[index][id]);
                }
            }
            if (!allBlank)
            {
                data.AddBlank();
            }
            // An old field at the same position keeps its name; when it held more items than the
            // new list, its calculated items are appended after them.
            if (oldSxFDB != null)
            {
                record._name = oldSxFDB._name;
                if (oldSxFDB._data != null && oldSxFDB._data.Count > data.Count)
                {
                    foreach (SharedItem item in oldSxFDB._data)
                    {
                        if (!item._isCalculated)
                        {
                            continue;
                        }
                        data.AddRead(item);
                    }
                }
            }
            record._data = data;
            record.ContainsStrings = true;
        }

        /// <summary>
        /// Stores one cell value into slot index of a record and sets the matching content flags on
        /// the field. Null cell data or a null raw value is stored as blank.
        /// </summary>
        private void UpdateFieldInfo(Cells cells, AbstractRow rowData, CellData cellData, PivotCacheField cacheField, int index, PivotRecordSharedItem[] cachedRecord)
        {
            if (cellData == null)
            {
                cacheField.ContainsBlanks = true;
                this.PivotCacheRecords.SetBlank(cachedRecord, index);
                return;
            }

            //ignore defined style
            CellData plainData = cellData.ToPlainData();

            switch (plainData.RawType)
            {
                case RawCellValueType.Null:
                    cacheField.ContainsBlanks = true;
                    this.PivotCacheRecords.SetBlank(cachedRecord, index);
                    return;
                // RK values are handled as integers; with a date style they are stored as a date
                // using the workbook's 1904 setting.
                case RawCellValueType.RK:
                    Style styleInt = Cell.GetRefStyle(cells, rowData, cellData);
                    int val = (int)plainData.Value;
                    if (styleInt.IsDateTime)
                    {
                        cacheField.ContainsDates = true;
                        DateTime date = CellsHelper.GetDateTimeFromDouble(val, cells.Sheets.Workbook.Settings.Date1904);
                        PivotCacheRecords.SetDateTime(cachedRecord, index, date);
                    }
                    else
                    {
                        cacheField.ContainsInts = true;
                        PivotCacheRecords.SetNumber(cachedRecord, index, val);
                    }
                    return;
                // Only values from 0 up to the existing upper bound are checked for a date style;
                // all others are numbers. A number is flagged int when it has no fraction within
                // long range: 3.0 sets ContainsInts, 3.5 sets ContainsDoubles.
                case RawCellValueType.Double:
                    double dValue = (double)plainData.Value;
                    bool update = false;
                    if (dValue >= 0 && dValue < 2958466/*Y10K*/)
                    {
                        Style styleDouble = Cell.GetRefStyle(cells, rowData, cellData);
                        if (styleDouble.IsDateTime)
                        {
                            cacheField.ContainsDates = true;
                            DateTime date = CellsHelper.GetDateTimeFromDouble(dValue, cells.Sheets.Workbook.Settings.Date1904);
                            PivotCacheRecords.SetDateTime(cachedRecord, index, date);
                            update = true;
                        }
                    }
                    if (!update)
                    {
                        if (Math.Abs(dValue) <= long.MaxValue && dValue == (long)dValue)
                        {
                            cacheField.ContainsInts = true;
                        }
                        else
                        {
                            cacheField.ContainsDoubles = true;
                        }
                        PivotCacheRecords.SetNumber(cachedRecord, index, dValue);
                    }
                    return;
                case RawCellValueType.Bool:
                    PivotCacheRecords.SetBoolean(cachedRecord, index, (bool)plainData.Value);
                    cacheField.ContainsBooleans = true;
                    return;
                case RawCellValueType.Error:
                    PivotCacheRecords.SetError(cachedRecord, index, (byte)plainData.Value);
                    cacheField.ContainsErrors = true;
                    return;
                // Meta values are stored as error code 15 and flag the field as containing errors.
                case RawCellValueType.Meta:
                    PivotCacheRecords.SetError(cachedRecord, index, 15);
                    cacheField.ContainsErrors = true;
                    return;
            }

            // Strings over 255 characters are cut to 255 when isExcel2003Compatible is set;
            // otherwise they are kept whole and the field is flagged ContainsLongText.
            // ContainsStrings is set only when ContainsText is not already true.
            string value = (string)plainData.Value;
            if (value.Length > 255)
            {
                if (isExcel2003Compatible)
                {
                    value = value.Substring(0, 255);
                }
                else
                {
                    cacheField.ContainsLongText = true;
                }
            }
            PivotCacheRecords.SetString(cachedRecord, index, value);
            if (!cacheField.ContainsText)
            {
                cacheField.ContainsStrings = true;
            }
        }

        /// <summary>
        /// Returns the kept field at position i, or null when there is no kept list or i is past
        /// its end.
        /// </summary>
        private PivotCacheField GetOldSxFDB(ArrayList oldSxFdbs, int i)
        {
            if (oldSxFdbs == null || i >= oldSxFdbs.Count)
            {
                return null;
            }
            return (PivotCacheField)oldSxFdbs[i];
        }

        /// <summary>
        /// Builds a consolidation cache: fixed Row, Column and Value fields plus one Page field per
        /// page item list, and one record per data cell of every range set, each record holding
        /// label item indexes, the cell value and page item indexes.
        /// </summary>
        private void InitConsolidation(ConsolidationPivotCacheDataSource cs)
        {
            int pageItemCount = cs.PageItems == null ? 0 : cs.PageItems.Length;
            // recordCount is the number of fields per record: the three fixed fields plus one per
            // page item list.
            int recordCount = 3 + pageItemCount;

            ArrayList oldSxFdbs = _PivotCacheFields;
            PivotCacheField oldSxFDB = null;

            _PivotCacheFields = new ArrayList(recordCount);

            PivotCacheField typeSxFDB = new PivotCacheField(this, "Row", true);
            _PivotCacheFields.Add(typeSxFDB);
            // Row 
            oldSxFDB = GetOldSxFDB(oldSxFdbs, 0);
            // Each fixed field keeps the name of the kept field at the same position, if any.
            if (oldSxFDB != null)
            {
                typeSxFDB._name = oldSxFDB._name;
            }

            PivotCacheField xSxFDB = new PivotCacheField(this, "Column", true);
            _PivotCacheFields.Add(xSxFDB);
            // Column
            oldSxFDB = GetOldSxFDB(oldSxFdbs, 1);
            if (oldSxFDB != null)
            {
                xSxFDB._name = oldSxFDB._name;
            }

            PivotCacheField dataSxFDB = new PivotCacheField(this, "Value", false);
            _PivotCacheFields.Add(dataSxFDB);
            // Value
            oldSxFDB = GetOldSxFDB(oldSxFdbs, 2);
            if (oldSxFDB != null)
            {
                dataSxFDB._name = oldSxFDB._name;
            }

            if (cs.PageItems != null)
            {
                // Page1 Page2 ...
                for (int i = 0; i < cs.PageItems.Length; i++)
                {
                    this._PivotCacheFields.Add(new PivotCacheField(this, "Page" + PalFormatter.IntToStr(i + 1), true));
                    InitSxFDBPageData(cs, i, (PivotCacheField)this._PivotCacheFields[3 + i], GetOldSxFDB(oldSxFdbs, 3 + i));
                }
            }

            // recordcount
            int cacheRecordsCount = 0;
            // One record per data cell: each range set adds (RowCount - 1) * (ColumnCount - 1),
            // leaving out its label row and label column. Example: a 4-row by 3-column range adds
            // 6 records.
            for (int i = 0; i < cs.RangeSets.Length; i++)
            {
                Range range = cs.RangeSets[i]._source.Range;
                cacheRecordsCount += (range.RowCount - 1) * (range.ColumnCount - 1);
            }

            _PivotCacheRecords = new PivotCacheRecordCollection(this, cacheRecordsCount, recordCount);

            // two keys
            Hashtable keys1 = new Hashtable();
            SharedItemCollection items1 = new SharedItemCollection();
            int[] info1 = new int[2] { 0, -1 };
            typeSxFDB._data = items1;
            int[] containsNullData1 = new int[1];
            PivotRecordSharedItem[] values1 = new PivotRecordSharedItem[1];

            Hashtable keys2 = new Hashtable();
            SharedItemCollection items2 = new SharedItemCollection();
            xSxFDB._data = items2;
            int[] info2 = new int[2] { 0, -1 };
            int[] containsNullData2 = new int[1];

            // loop the range set
            int row = 0;
            Cell cell = null;
            int type = 0;
            for (int j = 0; j < cs.RangeSets.Length; j++)
            {
                Range range = cs.RangeSets[j]._source.Range;
                Cells cells = range.cells;

                int beginRow = range.FirstRow;
                int countRows = range.RowCount - 1;
                int beginCol = range.FirstColumn;
                int countCols = range.ColumnCount - 1;

                ushort[] pageValues = null;
                if (cs.RangeSets[j]._sxTBPG != null)
                {
                    pageValues = new ushort[cs.RangeSets[j]._sxTBPG.Length];
                    // A page id of -1 is stored as the last item of that page field, which is the
                    // blank added by InitSxFDBPageData.
                    for (int k = 0; k < pageValues.Length; k++)
                    {
                        if (cs.RangeSets[j]._sxTBPG[k] == -1)
                        {
                            pageValues[k] = (ushort)(((PivotCacheField)_PivotCacheFields[3 + k])._data.Count - 1);
                        }
                        else
                        {
                            pageValues[k] = (ushort)(cs.RangeSets[j]._sxTBPG[k]);
                        }
                    }
                }

                int[] xValues = new int[countCols];
                PivotRecordSharedItem[] xRecords = new PivotRecordSharedItem[countCols];
                // Column labels are read once per range set from its first row, starting one
                // column in, and turned into item indexes of the Column field through
                // FixCellValue; keys2 and items2 persist across range sets.
                for (int k = 1; k <= countCols; k++)
                {
                    cell = cells.GetCell(beginRow, beginCol + k);
                    UpdateFieldInfo(cells, cell.RowObj.RowData, cell.CellData, (PivotCacheField)xSxFDB, k - 1, xRecords);
                    xValues[k - 1] = PivotCacheRecordCollection.FixCellValue(xRecords[k - 1], (PivotCacheField)xSxFDB, items2, keys2, info2);
                }
                for (int i = 1; i <= countRows; i++)
                {
                    cell = cells.GetCell(i + beginRow, beginCol);
                    this.UpdateFieldInfo(cells, cell.RowObj.RowData, cell.CellData, (PivotCacheField)typeSxFDB, 0, values1);
                    type = PivotCacheRecordCollection.FixCellValue(values1[0], (PivotCacheField)typeSxFDB, items1, keys1, info1);

                    for (int k = 0; k < countCols; k++)
                    {
                        // Each data cell gets a record: slot 0 holds the row label's item index,
                        // slot 1 the column label's, slot 2 the cell value, and slots 3 onward the
                        // page item indexes. A missing data cell is stored as blank.
                        PivotRecordSharedItem[] record = this._PivotCacheRecords[row];
                        _PivotCacheRecords.SetIndex(record, 0, type);
                        _PivotCacheRecords.SetIndex(record, 1, xValues[k]);
                        cell = cells.CheckCell(i + beginRow, beginCol + k + 1);
                        this.UpdateFieldInfo(cells, cell == null ? null : cell.RowObj.RowData, cell == null ? null : cell.CellData, (PivotCacheField)dataSxFDB, 2, record);
                        for (int m = 0; m < pageValues.Length; m++)
                        {
                            _PivotCacheRecords.SetIndex(record, 3 + m, pageValues[m]);
                        }
                        row++;
                    }
                }
            }
        }

        #region Add Functions

        /// <summary>
        /// Indicates whether the memeory cache data.
        /// </summary>
        internal override bool IsDataSaved
        {
            get { return GetSxDbOption(0x01); }
            set { SetSxDbOption(value, 0x01); }
        }

        /// <summary>
        /// Indicates whether the cached data is invalid.
        /// </summary>
        internal override bool IsInvalid
        {
            get { return GetSxDbOption(0x02); }
            set { SetSxDbOption(value, 0x02); }
        }

        /// <summary>
        /// Refreshes the cache's data when the source file is opened.
        /// </summary>
        internal override bool RefreshOnFileOpen
        {
            get { return GetSxDbOption(0x04); }
            set { SetSxDbOption(value, 0x04); }
        }

        /// <summary>
        /// Each flag maps to one bit of _sxdbOption, from 0x01 for IsDataSaved up to 0x200 for
        /// IsTupleCache.
        /// </summary>
        internal override bool OptimizeCache
        {
            get { return GetSxDbOption(0x08); }
            set { SetSxDbOption(value, 0x08); }
        }

        internal override bool IsBackgroundQuery
        {
            get { return GetSxDbOption(0x10); }
            set { SetSxDbOption(value, 0x10); }
        }

        internal override bool EnableRefresh
        {
            get { return GetSxDbOption(0x20); }
            set { SetSxDbOption(value, 0x20); }
        }

        internal override bool SupportSubquery
        {
            get { return GetSxDbOption(0x40); }
            set { SetSxDbOption(value, 0x40); }
        }

        internal override bool SupportAdvancedDrill
        {
            get { return GetSxDbOption(0x80); }
            set { SetSxDbOption(value, 0x80); }
        }

        internal override bool UpgradeOnRefresh
        {
            get { return GetSxDbOption(0x100); }
            set { SetSxDbOption(value, 0x100); }
        }

        internal override bool IsTupleCache
        {
            get { return GetSxDbOption(0x200); }
            set { SetSxDbOption(value, 0x200); }
        }

        /// <summary>
        /// Clears the mask bits, then sets them when booleanValue is true, leaving other bits
        /// intact. Example: 0x25 with SetSxDbOption(false, 0x04) becomes 0x21.
        /// </summary>
        internal override void SetSxDbOption(bool booleanValue, int mask)
        {
            _sxdbOption &= (ushort)(~mask);
            _sxdbOption |= booleanValue ? (ushort)mask : (ushort)0;
        }

        /// <summary>
        /// True when any bit of mask is set in _sxdbOption.
        /// </summary>
        internal override bool GetSxDbOption(int mask)
        {
            return (_sxdbOption & mask) != 0;
        }


        /// <summary>
        /// Passes the handler to the sheet source, or to each consolidation range set in order,
        /// stopping after the range set during which handler.Terminate becomes true. A cache
        /// without a data source does nothing.
        /// </summary>
        internal override void ProcessFormulas(AbstractFormulaHandler handler)
        {
            if (_DataSource == null)
            {
                return;
            }

            if (_DataSource.Type == PivotTableSourceType.Sheet)
            {
                ((SheetPivotCacheDataSource)_DataSource).ProcessFormulas(handler);
            }
            else if (_DataSource.Type == PivotTableSourceType.Consolidation)
            {
                ConsolidationPivotCacheDataSource ds = (ConsolidationPivotCacheDataSource)_DataSource;
                for (int i = 0; i < ds.RangeSets.Length; i++)
                {
                    ds.RangeSets[i]._source.ProcessFormulas(handler);
                    if (handler.Terminate)
                    {
                        return;
                    }
                }
            }
        }
        #endregion

    }
}
