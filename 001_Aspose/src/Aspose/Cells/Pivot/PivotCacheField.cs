/*
 * Models one field of a pivot cache: its shared items, value-kind flags, optional grouping,
 * optional calculated formula and a cached number or date range. Two bit sets drive most queries.
 * ItemOptions records which kinds of values the items hold, plus the gathering state. _option
 * records source and server flags, and the many Contains and Is properties are masks over these
 * two sets. The min/max range is built lazily from the shared items, which are first gathered from
 * the cache records when needed. Grouping and ungrouping go through the owning cache, then walk
 * every pivot table on that cache to add, remove or rebuild the matching pivot fields, and
 * recalculate the tables when asked.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FileFormats.Xlsb;
using Aspose.Cells.FileFormats.Ods.Expression;

namespace Aspose.Cells.Pivot
{
    internal class PivotCacheField
    {
        /// <summary>
        /// Back reference to the owning cache. Only the constructors set it, and Copy leaves it
        /// alone. It is the path to the workbook's date system, the cache's field list and its
        /// tables.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private PivotCache _u_pivotCache;

        internal PivotCache PivotCache
        {
            get
            {
                return this._u_pivotCache;
            }
        }

        internal int[] _mpMapList;
        internal string _name;
        /// <summary>
        /// Shared items of the field. It stays null until they are gathered or loaded, and the
        /// range, type and comparison members below iterate it.
        /// </summary>
        internal SharedItemCollection _data;
        /// <summary>
        /// Text form of a calculated field's formula. IsCalculated treats a non-empty value here,
        /// or any non-null _binaryFormula, as calculated. GetFormula converts only the binary form.
        /// </summary>
        internal string _formula;
        internal byte[] _binaryFormula;
        internal List<SxName> _sxNames;
        internal int _numFmtId = -1;
        internal ushort _Type;
        /// <summary>
        /// Grouping settings. Whether this is set, and whether _data has items, decide FieldType.
        /// Its base index links a group field to its base field.
        /// </summary>
        internal CacheFieldGroupPr _group;
        /// <summary>
        /// Two-slot range: slot 0 is the minimum and slot 1 the maximum. It holds plain numbers, or
        /// date serials under the workbook's date system, and stays null until set or initialized.
        /// </summary>
        internal double[] _minMax;
        internal string _caption;
        internal string _propertyName;
        internal int _hierarchy;
        internal int _level;
        /// <summary>
        /// HasExt14 returns this value, so setting it marks the field as needing that extension.
        /// </summary>
        internal bool _ignore;
        internal bool IsUniqueList = true;

        /// <summary>
        /// When non-empty, HasExt15 reports true. Copy rebuilds each entry from its index and name.
        /// </summary>
        internal List<PivotCachedUniqueName> cachedUniqueNames;

        internal bool HasExt14
        {
            get
            {
                return _ignore;
            }
        }

        internal bool HasExt15
        {
            get
            {
                return cachedUniqueNames != null && cachedUniqueNames.Count > 0;
            }
        }

        /// <summary>
        /// True if either extension applies.
        /// </summary>
        internal bool HasExt
        {
            get { return HasExt14 || HasExt15; }
        }

        /// <summary>
        /// Bit set behind IsServerBased (1), CantGetUniqueItems (2), IsNotSrcField (4) and
        /// IsOlapMemPropField (8). Copy takes it over whole.
        /// </summary>
        private short _option;
        internal short sqlType = 0;

        /// <summary>
        /// Converts the stored binary formula to text, or returns null when none is stored. When no
        /// builder is passed, one is made for Xlsb input from the owning workbook. The builder is
        /// reset and given the cache as owner. The cache's CurrentCacheField points at this field
        /// only while Convert runs and is cleared afterward.
        /// </summary>
        internal string GetFormula(CellsProcessType type, FormulaBuildRelInfo formulaBuilder0)
        {
            if (_binaryFormula == null)
            {
                return null;
            }
            else
            {
                Workbook wb = _u_pivotCache._u_pivotCaches._worksheets.Workbook;
                FormulaBuildRelInfo formulaBuilder = formulaBuilder0;
                if (formulaBuilder == null)
                {
                    formulaBuilder = new FormulaBuildRelInfo(wb, type, false, FileFormatType.Xlsb, false);
                }
                formulaBuilder.ResetForPivotCache();
                formulaBuilder.Owner = _u_pivotCache;
                _u_pivotCache.CurrentCacheField = this;
                string f = formulaBuilder.Convert(_binaryFormula, 0, _binaryFormula.Length);
                _u_pivotCache.CurrentCacheField = null;
                return f;
            }
        }

        /// <summary>
        /// Converts the date to a serial number under the workbook's 1900 or 1904 date system, so
        /// dates and numbers share one double array.
        /// </summary>
        internal void SetMinMax(bool isMin, DateTime x)
        {
            double d = CellsHelper.GetDoubleFromDateTime(x, _u_pivotCache._u_pivotCaches._worksheets.Workbook.Settings.Date1904);
            SetMinMax(isMin, d);
        }

        /// <summary>
        /// Allocates the range on first use and leaves the other slot at zero. For example, setting
        /// only the minimum to 5 on a fresh field gives {5, 0}.
        /// </summary>
        internal void SetMinMax(bool isMin, double x)
        {
            if (_minMax == null)
            {
                _minMax = new double[2];
            }
            _minMax[isMin == true ? 0 : 1] = x;
        }

        /// <summary>
        /// Converts the stored range back to dates under the workbook's date system, first
        /// initializing it from the items if needed. If no range can be built, both bounds are
        /// Constants.DateTime1980.
        /// </summary>
        internal DateTime[] GetMinMaxDate()
        {
            if (_minMax == null)
            {
                InitMinMaxValue(true);
            }
            if (_minMax == null)
            {
                return new DateTime[] { Constants.DateTime1980, Constants.DateTime1980 };
            }
            else
            {
                DateTime[] ds = new DateTime[2];
                ds[0] = CellsHelper.GetDateTimeFromDouble(_minMax[0], this._u_pivotCache._u_pivotCaches._worksheets.Workbook.Settings.Date1904);
                ds[1] = CellsHelper.GetDateTimeFromDouble(_minMax[1], this._u_pivotCache._u_pivotCaches._worksheets.Workbook.Settings.Date1904);
                return ds;
            }

        }

        /// <summary>
        /// Uses the same lazy initialization as the date variant. It returns the field's own array
        /// rather than a copy, so writing to the result changes the stored range. With no range it
        /// returns a fresh {0, 0}.
        /// </summary>
        internal double[] GetMinMaxNumber()
        {
            if (_minMax == null)
            {
                InitMinMaxValue(true);
            }
            if (_minMax == null)
            {
                return new double[2];
            }
            return _minMax;
        }

        /// <summary>
        /// Rebuilds the range from the shared items. When initData is set and no items are loaded,
        /// they are first gathered from the cache records. Gathering is skipped if the field is
        /// flagged as having more unique items, or if there are no records. A range is made only
        /// for fields holding numbers or dates and no text; otherwise _minMax is left as it was,
        /// possibly null.
        /// </summary>
        internal void InitMinMaxValue(bool initData)
        {
            if (initData)
            {
                if (this._data == null)
                {
                    if (this.MoreUniqueItems == false && this.PivotCache.PivotCacheRecords != null)
                    {
                        this.PivotCache.PivotCacheRecords.GatherUniqueItems(this, new int[2]);
                    }
                }
            }
            bool dateType = ContainsDates;
            bool numType = ContainsNumbers;
            if ((dateType || numType) && ContainsText == false)
            {
                _minMax = new double[2];

                // For pure numbers the bounds start at the extremes, so any item replaces them.
                // For example, items 3, 7 and -2 end as {-2, 7}. With no number items the range
                // stays {double.MaxValue, double.MinValue}.
                if (dateType == false)
                {
                    _minMax[0] = double.MaxValue;
                    _minMax[1] = double.MinValue;
                }
                else
                {
                    // When dates are present, number items are skipped. The maximum starts at
                    // zero, so the first date raises it, and the minimum starts at
                    // Constants.MaxDate1900, so the first date lowers it.
                    _minMax[0] = Constants.MaxDate1900;
                }
                if (this._data != null)
                foreach (SharedItem item in this._data)
                {
                    // Other item kinds, such as blanks, booleans or errors, leave the range
                    // unchanged.
                    switch (item.ItemType)
                    {
                        case SharedItemType.DateTimeValue:
                            DateTime datetime = item.DateTimeValue;
                            double x = CellsHelper.GetDoubleFromDateTime(datetime, _u_pivotCache._u_pivotCaches._worksheets.Workbook.Settings.Date1904);
                            if (_minMax[0] > x) _minMax[0] = x;
                            if (_minMax[1] < x) _minMax[1] = x;
                            break;
                        case SharedItemType.NumberValue:
                            if (dateType == false)
                            {
                                double d = item.DoubleValue;
                                if (_minMax[0] > d) _minMax[0] = d;
                                if (_minMax[1] < d) _minMax[1] = d;
                            }
                            break;
                    }
                }
            }
        }

        internal bool IsServerBased
        {
            get
            {
                return (_option & 1) != 0;
            }
            set
            {
                _option = NumberHelper.SetBit(_option, value, 1);
            }
        }

        internal bool CantGetUniqueItems
        {
            get
            {
                return (_option & 2) != 0;
            }
            set
            {
                _option = NumberHelper.SetBit(_option, value, 2);
            }
        }

        /// <summary>
        /// Inverse of IsNotSrcField: true while bit 4 of _option is clear.
        /// </summary>
        internal bool IsBaseField
        {
            get { return ((_option & 4) == 0); }
        }

        internal bool IsNotSrcField
        {
            get { return (_option & 4) != 0; }
            set { _option = NumberHelper.SetBit(_option, value, 4); }
        }

        internal bool IsOlapMemPropField
        {
            get
            {
                return (_option & 8) != 0;
            }
            set
            {
                _option = NumberHelper.SetBit(_option, value, 8);
            }
        }

        /// <summary>
        /// Plain constructor. It sets only the owner, the name and the gathered flag, so every
        /// value-kind flag starts clear.
        /// </summary>
        internal PivotCacheField(PivotCache pivotCache, string name, bool isGathered)
        {
            this._u_pivotCache = pivotCache;
            this.IsGatherd = isGathered;
            this._name = name;
        }

        /// <summary>
        /// Constructor for a calculated field. The name must be non-empty. The field is marked
        /// gathered and numeric and gets an empty SxName list. It is also flagged as not coming
        /// from the source, which makes IsBaseField and CanGather false.
        /// </summary>
        internal PivotCacheField(PivotCache pivotCache, string name, string formula)
        {
            if (name == null || name == "")
            {
                throw new CellsException(ExceptionType.PivotTable, "The PivotTable field name is invalid.");
            }
            this._u_pivotCache = pivotCache;
            this.IsGatherd = true;
            this.ContainsDoubles = true;
            this._name = name;
            this._formula = formula;
            this._sxNames = new List<SxName>();
            this.IsNotSrcField = true;
        }

        /// <summary>
        /// Takes over another field's state. New arrays, lists, shared item collection and group
        /// are built rather than shared, and the group is recreated with this field as its owner.
        /// The owning cache, caption, property name, hierarchy, level, map list, IsUniqueList and
        /// sqlType are not copied.
        /// </summary>
        internal void Copy(PivotCacheField source)
        {
            this._name = source._name;
            this._option = source._option;
            this.ItemOptions = source.ItemOptions;
            this._Type = source._Type;
            this._ignore = source._ignore;

            if (source._minMax != null)
            {
                this._minMax = new double[] { source._minMax[0], source._minMax[1] };
            }
            this._numFmtId = source._numFmtId;
            if (source._data != null)
            {
                int count = source._data.Count;
                this._data = new SharedItemCollection(count);
                this._data.Copy(source._data, null);
            }
            if (source._sxNames != null)
            {
                int count = source._sxNames.Count;
                this._sxNames = new List<SxName>(count);
                for (int i = 0; i < count; i++)
                {
                    SxName name = new SxName();
                    name.Copy(source._sxNames[i]);
                    this._sxNames.Add(name);
                }
            }
            if (source._group != null)
            {
                this._group = new CacheFieldGroupPr(this);
                this._group.Copy(source._group);
            }
            this._formula = source._formula;
            if (source._binaryFormula != null)
            {
                this._binaryFormula = (byte[])source._binaryFormula.Clone();
            }

            if(source.cachedUniqueNames != null)
            {
                cachedUniqueNames = new List<PivotCachedUniqueName>();
                foreach(PivotCachedUniqueName name in source.cachedUniqueNames)
                {
                    PivotCachedUniqueName c = new PivotCachedUniqueName(name.Index, name.Name);
                    cachedUniqueNames.Add(c);
                }
            }
        }

        /// <summary>
        /// Classifies the field. A formula wins over everything, so a field with both a group and a
        /// formula is CalculateField. A group with no items of its own is a pure GroupField. A
        /// group over items is BaseFieldWithParent when grouped by parent and BaseAndGroupField
        /// otherwise. No group means BaseField.
        /// </summary>
        internal CacheFieldType FieldType
        {
            get
            {
                if (IsCalculated)
                {
                    return CacheFieldType.CalculateField;
                }
                else if (_group != null)
                {
                    if (_data == null || _data.Count == 0)
                    {
                        return CacheFieldType.GroupField;
                    }
                    else
                    {
                        if (_group.GroupType == CacheFieldGroupType.ByParent)
                        {
                            return CacheFieldType.BaseFieldWithParent;
                        }
                        return CacheFieldType.BaseAndGroupField;
                    }

                }
                return CacheFieldType.BaseField;
            }
        }

        /// <summary>
        /// A field can be gathered only if it has not been gathered yet, comes from the source data
        /// and is not flagged as having more unique items.
        /// </summary>
        internal bool CanGather
        {
            get { return !IsGatherd && !IsNotSrcField && !MoreUniqueItems; }
        }

        /// <summary>
        /// Only gathered fields qualify; for example, 256 gathered items gives true.
        /// </summary>
        internal bool MoreThan255Items
        {
            get { return IsGatherd && _data != null && _data.Count > 255; }
        }

        /// <summary>
        /// Blanks are not checked, so numbers alone or numbers with blanks both count. Any text bit
        /// (booleans, errors, strings) or any dates make it false.
        /// </summary>
        internal bool OnlyNumberWithBlank
        {
            get
            {
                if (ContainsNumbers)
                {
                    return !this.ContainsText && !this.ContainsDates;
                }
                return false;
            }
        }

        /// <summary>
        /// Same test as OnlyNumberWithBlank, so blanks alongside numbers still give true.
        /// </summary>
        internal bool IsAllNumber
        {
            get
            {
                if (ContainsNumbers)//already checked that contains double and integer
                {
                    return !this.ContainsText && !this.ContainsDates;
                }
                return false;
            }
        }

        /// <summary>
        /// Dates with or without blanks, but no numbers and no text.
        /// </summary>
        internal bool OnlyDateWithBlank
        {
            get
            {
                if (ContainsDates)
                {
                    return !ContainsText && !ContainsNumbers;
                }
                return false;
            }
        }

        /// <summary>
        /// Requires the blank flag and no other value kind; booleans, errors and strings count as
        /// text here.
        /// </summary>
        internal bool IsAllBlank
        {
            get { if (ContainsBlanks) { return !ContainsNumbers && !ContainsDates && !ContainsText && !ContainsInts; } return false; }
        }

        /// <summary>
        /// True when at least two of numbers, dates and text are present. Dates plus blanks alone
        /// give false.
        /// </summary>
        internal bool IsMixedTypesIgnoringBlanks
        {
            get { return ContainsNumbers && ContainsText || ContainsDates && ContainsNumbers || ContainsDates && ContainsText; }
        }

        /// <summary>
        /// Blanks and dates alone give false.
        /// </summary>
        internal bool ContainsNonDate
        {
            get { bool result = ContainsText || ContainsNumbers; return result; }
        }

        internal bool IsCalculated
        {
            get
            {
                return _binaryFormula != null || !String.IsNullOrEmpty(_formula);
            }
        }

        internal CacheFieldGroupType GroupType
        {
            get
            {
                if (_group == null)
                {
                    return CacheFieldGroupType.None;
                }
                return this._group.GroupType;
            }
        }
        internal bool HasGroup
        {
            get
            {
                return this._group != null;
            }
        }
        internal bool HasGroupItems
        {
            get
            {
                return this._group != null && this._group._data != null;
            }
        }

        /// <summary>
        /// Collects every cache field grouped over the same base field as this one. The base field
        /// is resolved first, so calling this on a group field finds its siblings, and calling it
        /// on a base field finds its group fields. Only GroupField and BaseFieldWithParent fields
        /// are considered. For example, if fields 5 and 6 are grouped over field 2, calling this on
        /// field 5 returns fields 5 and 6 in list order.
        /// </summary>
        internal PivotCacheField[] GetAllGroupFieldBasedOnThis()
        {
            PivotCacheField baseField = GetBaseField();
            int baseFieldIndex = baseField.Index;
            List<PivotCacheField> list = new List<PivotCacheField>();
            for (int i = 0; i < this._u_pivotCache._PivotCacheFields.Count; i++)
            {
                PivotCacheField field = (PivotCacheField)this._u_pivotCache._PivotCacheFields[i];
                switch (field.FieldType)
                {
                    case CacheFieldType.GroupField:
                    case CacheFieldType.BaseFieldWithParent:
                        if (field._group != null && field._group._baseIndex == baseFieldIndex)
                        {
                            list.Add(field);
                        }
                        break;
                }
            }
            PivotCacheField[] sb = new PivotCacheField[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                sb[i] = list[i];
            }
            return sb;
        }

        /// <summary>
        /// True for booleans, errors or strings, or for blanks mixed with dates or numbers. A field
        /// of only dates or only numbers gives false.
        /// </summary>
        internal bool IsTextEtcField
        {
            get { return ContainsText || (ContainsBlanks && (ContainsDates || ContainsNumbers)); }
        }

        /// <summary>
        /// Bit set for value kinds and gathering: blanks 1, ints 2, doubles 4, dates 8, booleans
        /// 0x10, errors 0x20, strings 0x40, long text 0x80, gathered 0x1000, more unique items
        /// 0x4000.
        /// </summary>
        short ItemOptions;
        /// <summary>
        /// Both constructors set this flag, and CanGather and MoreThan255Items test it.
        /// </summary>
        internal bool IsGatherd
        {
            get { return (ItemOptions & 0x1000) != 0; }
            set { ItemOptions = NumberHelper.SetBit(ItemOptions, value, 0x1000); }
        }

        internal bool ContainsLongText
        {
            get
            {
                return (ItemOptions & 0x80) != 0;
            }
            set
            {
                ItemOptions = NumberHelper.SetBit(ItemOptions, value, 0x80);
            }
        }

        internal bool MoreUniqueItems
        {
            get { return (ItemOptions & 0x4000) != 0; }
            set { ItemOptions = NumberHelper.SetBit(ItemOptions, value, 0x4000); }
        }

        /// <summary>
        /// True only for one or two shared items that are all booleans. A null, empty or longer
        /// list gives false without looking at the items.
        /// </summary>
        internal bool IsAllBoolean
        {
            get
            {
                if (this._data != null)
                {
                    int count = this._data.Count;

                    if (count > 2 || count == 0)
                    {
                        return false;
                    }

                    for (int i = 0; i < count; i++)
                    {
                        SharedItem data = this._data[i];
                        switch (data.ItemType)
                        {
                            case SharedItemType.BooleanValue:
                                break;
                            default:
                                return false;
                        }
                    }
                    return true;

                }
                return false;
            }
        }
        internal bool ContainsBlanks
        {
            get { return (ItemOptions & 1) != 0; }
            set { ItemOptions = NumberHelper.SetBit(ItemOptions, value, 1); }
        }
        internal bool ContainsInts
        {
            get
            {
                return (ItemOptions & 2) != 0;
            }
            set
            {
                ItemOptions = NumberHelper.SetBit(ItemOptions, value, 2);
            }
        }

        /// <summary>
        /// Decides whether every number is whole. Any date makes it false, and without items the
        /// ints flag alone decides. With items, having both the ints and doubles flags forces a
        /// scan: items 2 and 3.5 give false at 3.5. The ints flag without doubles gives true at
        /// once, and no ints flag gives false.
        /// </summary>
        internal bool IsAllInteger
        {
            get
            {
                if (ContainsDates)
                {
                    return false;
                }
                if (this._data == null || this._data.Count == 0)
                {
                    return ContainsInts;
                }
                else if (ContainsInts)
                {
                    if (ContainsDoubles)
                    {
                        foreach (SharedItem item in this._data)
                        {
                            if (item.ItemType == SharedItemType.NumberValue)
                            {
                                if (!item.IsInt)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    return true;
                }
                return false;
            }
        }
        internal bool ContainsDoubles
        {
            get
            {
                return (ItemOptions & 4) != 0;
            }
            set
            {
                ItemOptions = NumberHelper.SetBit(ItemOptions, value, 4);
            }
        }

        //same as ContainsDoubles || ContainsInts
        internal bool ContainsNumbers
        {
            get
            {
                return (ItemOptions & 6) != 0;
            }
        }


        internal bool ContainsDates
        {
            get
            {
                return (ItemOptions & 8) != 0;
            }
            set
            {
                ItemOptions = NumberHelper.SetBit(ItemOptions, value, 8);
            }
        }

        internal bool ContainsBooleans
        {
            get { return (ItemOptions & 0x10) != 0; }
            set { ItemOptions = NumberHelper.SetBit(ItemOptions, value, 0x10); }
        }
        internal bool ContainsErrors
        {
            get
            {
                return (ItemOptions & 0x20) != 0;
            }
            set
            {
                ItemOptions = NumberHelper.SetBit(ItemOptions, value, 0x20);
            }
        }

        /// <summary>
        /// Uses explicit bit operations rather than NumberHelper.SetBit but toggles the same single
        /// bit 0x40.
        /// </summary>
        internal bool ContainsStrings
        {
            get
            {
                return (ItemOptions & 0x40) != 0;
            }
            set
            {
                if (value)
                    ItemOptions |= 0x40;
                else
                    ItemOptions &= ~(0x40);
            }
        }
        /// <summary>
        /// Mask 0x70 covers booleans, errors and strings, so text here means any of the three.
        /// </summary>
        internal bool ContainsText
        {
            get { return (ItemOptions & 0x70) != 0; }
        }

        /// <summary>
        /// ORs in the other field's boolean, error and string bits. Bits already set here are never
        /// cleared.
        /// </summary>
        internal void CopyTextOptions(PivotCacheField field)
        {
            this.ItemOptions |= (short)(field.ItemOptions & 0x70);
        }
        /// <summary>
        /// Position of this field in the cache's field list, matched by reference. A field not in
        /// the list also gives 0, which cannot be told apart from the first field.
        /// </summary>
        internal int Index
        {
            get
            {
                int index = 0;
                foreach (PivotCacheField pcf in this._u_pivotCache._PivotCacheFields)
                {
                    if (pcf == this)
                    {
                        return index;
                    }
                    index++;
                }
                return 0;
            }
        }

        /// <summary>
        /// Compares shared items position by position, and both fields must have item lists. Counts
        /// must match, and two empty lists are equal. Above 1024 items, the first, middle and last
        /// positions are checked first for an early mismatch; for 2001 items that is 0, 1000 and
        /// 2000. The full scan still runs when those match.
        /// </summary>
        internal bool IsSameData(PivotCacheField field)
        {
            if (this._data.Count != field._data.Count)
            {
                return false;
            }
            else if (this._data.Count == 0)
            {
                return true;
            }
            else
            {
                if (this._data.Count > 1024)
                {
                    int[] ints = new int[] { 0, (field._data.Count - 1) / 2, field._data.Count - 1 };
                    for (int i = 0; i < ints.Length; i++)
                    {
                        SharedItem v1 = this._data[ints[i]];
                        SharedItem v2 = field._data[ints[i]];
                        if (!v1.IsSame(v2))
                        {
                            return false;
                        }
                    }
                }

                for (int i = 0; i < this._data.Count; i++)
                {
                    SharedItem v1 = this._data[i];
                    SharedItem v2 = field._data[i];
                    if (!v1.IsSame(v2))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Returns this field for any kind that holds its own items. For a pure group field it
        /// returns the cache field at its group's base index, and a calculated field gives null.
        /// </summary>
        internal PivotCacheField GetBaseField()
        {
            CacheFieldType type = FieldType;
            PivotCacheField pcf = null;
            switch (type)
            {
                case CacheFieldType.BaseField:
                case CacheFieldType.BaseAndGroupField:
                case CacheFieldType.BaseFieldWithParent:
                    pcf = this;
                    break;
                case CacheFieldType.GroupField:
                    int index = this._group._baseIndex;
                    pcf = (PivotCacheField)this._u_pivotCache._PivotCacheFields[index];
                    break;
            }
            return pcf;
        }

        /// <summary>
        /// Adds a group field through the cache, then updates each table on the cache. For each
        /// table it finds the pivot field bound to this cache field and works out which area and
        /// position the grouped field should take. With newField, a new pivot field is appended,
        /// placed in that area and bound to the new cache field; otherwise the existing field is
        /// reused. Tables are recalculated only after every table has been updated, and only when
        /// calc is set.
        /// </summary>
        internal void AddNewGroupField(PivotGroupByType type, double start, double end, double interval, bool newField, bool first, CustomPiovtFieldGroupItem[] items, bool calc)
        {
            //make group field ;
            PivotCacheField pcf2 = this._u_pivotCache.AddGroupField(this, type, start, end, interval, newField, items);
            //using cache field to insert groupfield;
            PivotTable[] tables = this._u_pivotCache.GetTables();
            foreach (PivotTable pt in tables)
            {
                PivotField sourceField = null;
                int sourceFieldIndex = -1;
                int oldpos = -1;
                for (int i = 0; i < pt.BaseFields.Count; i++)
                {
                    PivotField pf = pt.BaseFields[i];
                    if (pf._PivotCacheField == this)
                    {
                        sourceField = pf;
                        sourceFieldIndex = i;
                        break;
                    }
                }
                PivotField tempSourceField = sourceField;
                PivotFieldType t = sourceField._fieldType;
                // An unplaced source field borrows the area and position of the first placed group
                // field built on it, searching only fields after the base fields. If none is
                // found, the row area is used.
                if (sourceField._fieldType == PivotFieldType.Undefined)
                {
                    for (int i = this._u_pivotCache.NumberOfBaseFields; i < pt.BaseFields.Count; i++)
                    {
                        PivotField tempPf = pt.BaseFields[i];
                        if (tempPf._fieldType != PivotFieldType.Undefined && tempPf._PivotCacheField.HasGroup)
                        {
                            if (tempPf._PivotCacheField._group._baseIndex == sourceFieldIndex)
                            {
                                t = tempPf._fieldType;
                                oldpos = tempPf.Position;
                                break;
                            }
                        }
                    }
                    if (t == PivotFieldType.Undefined)
                    {
                        t = PivotFieldType.Row;
                    }
                }
                else
                {
                    oldpos = sourceField.Position;
                }
                if (newField)
                {
                    tempSourceField = new PivotField(pt.BaseFields);
                    pt.BaseFields.AddReadField(tempSourceField);
                    tempSourceField._IndexInSourceFields = pt.BaseFields.Count - 1;
                    tempSourceField.ShowInOutlineForm = true;
                    tempSourceField.ShowCompact = true;
                    tempSourceField.ShowSubtotalAtTop = true;
                    // With first, the source field leaves its area, so the new group field takes
                    // its place rather than sitting beside it.
                    if (first)
                    {
                        pt.InnerRemoveFieldFromRegion(sourceField);
                    }
                    PivotFieldCollection sb = pt.RowFields;
                    switch (t)
                    {
                        case PivotFieldType.Column:
                            sb = pt.ColumnFields;
                            break;
                        case PivotFieldType.Page:
                            sb = pt.PageFields;
                            break;
                        case PivotFieldType.Data:
                            sb = pt.DataFields;
                            break;
                    }

                    // A position past the end of the target area appends. For example, oldpos 4 in
                    // an area of 3 fields adds at the end.
                    if (oldpos == -1)//means record empty
                    {
                        sb.Add(tempSourceField);
                    }
                    else
                    {
                        if (oldpos >= sb.Count)
                        {
                            sb.Add(tempSourceField);
                        }
                        else
                        {
                            sb.Add(tempSourceField, oldpos);
                        }
                    }
                    tempSourceField.IsAutoSubtotals = false;
                    tempSourceField._fieldType = t;
                    tempSourceField._PivotCacheField = pcf2;
                }


                // Runs for both new and reused fields, so their items match the new group data.
                tempSourceField.ClearPivotItems();
                tempSourceField.InitPivotItemsFromGroupData();

            }
            if (calc)
            {
                foreach (PivotTable pt in tables)
                {
                    pt.CalculateData();
                }
            }

        }

        /// <summary>
        /// Removes grouping built on this field. A base field with its own group clears it, and
        /// rebuilds its items if it was a BaseAndGroupField. Every group field based on it is
        /// removed from each table and from the cache. Plain base fields and calculated fields are
        /// left unchanged.
        /// </summary>
        internal void Ungroup(bool calc)
        {
            CacheFieldType type = FieldType;
            switch (type)
            {
                case CacheFieldType.BaseFieldWithParent:
                case CacheFieldType.BaseAndGroupField:
                    break;
                // Ungrouping a group field first ungroups its base field, which clears the base
                // field's group and removes the group fields. Then this field's own group is
                // cleared.
                case CacheFieldType.GroupField:
                    int index = this._group._baseIndex;
                    PivotCacheField pcf = (PivotCacheField)this._u_pivotCache._PivotCacheFields[index];
                    pcf.Ungroup(calc);
                    this._group = null;
                    return;
                default:
                    return;
            }
            // The group is cleared before the loops below. The cache field index i1 is the base
            // index that every related group field carries.
            this._group = null;
            int i1 = this.Index;
            PivotTable[] tables = this._u_pivotCache.GetTables();
            int i;
            foreach (PivotTable pt in tables)
            {
                PivotFieldCollection rowFields = null;
                bool wait = false;
                int oldpos = -1;
                // Finds the first placed group field based on this one and remembers its area and
                // position; any non-row area is treated as the column area. It also notes whether
                // this field itself is unplaced.
                for (i = 0; i < pt.BaseFields.Count; i++)
                {
                    PivotField pf = pt.BaseFields[i];
                    if (pf.IsGroupField && pf._PivotCacheField._group._baseIndex == i1 && pf._fieldType != PivotFieldType.Undefined)
                    {

                        rowFields = pf._fieldType == PivotFieldType.Row ? pt.RowFields : pt.ColumnFields;
                        oldpos = pf.Position;
                        break;
                    }
                    else
                    {
                        if (pf._sourceField._IndexInSourceFields == i1)
                        {
                            if (pf._fieldType == PivotFieldType.Undefined)
                            {
                                wait = true;
                            }
                        }
                    }
                }

                // Walks backwards so that removing a field does not shift the fields not yet
                // visited.
                for (i = pt.BaseFields.Count - 1; i >= 0; i--)
                {
                    PivotField pf = pt.BaseFields[i];
                    if (pf._PivotCacheField == this)
                    {
                        if (type == CacheFieldType.BaseAndGroupField)
                        {
                            pf.ClearPivotItems();
                            pf.InitPivotItems();
                        }
                    }
                    else
                    {
                        if (pf._PivotCacheField.FieldType == CacheFieldType.GroupField)
                        {
                            if (pf._PivotCacheField._group._baseIndex == i1)
                            {
                                pt.RemoveBaseField(pf);
                            }

                        }
                    }
                }
                // An unplaced base field takes over the remembered spot once its group fields are
                // gone. The position is clamped: position 5 in a row area now holding 3 fields
                // inserts at 3, the end.
                if (wait && rowFields != null)
                {
                    if (oldpos >= rowFields.Count)
                    {
                        oldpos = rowFields.Count;
                    }
                    rowFields.Add(pt.BaseFields[i1], oldpos);
                }
                // Removals shift later fields, so indexes past the base fields are renumbered to
                // match their list positions.
                for (i = pt._pivotCache.NumberOfBaseFields; i < pt.BaseFields.Count; i++)
                {
                    pt.BaseFields[i]._IndexInSourceFields = i;
                }
            }
            int baseCount = this._u_pivotCache.NumberOfBaseFields;
            // Removes the related group fields from the cache. It walks backwards from the end
            // down to the first non-base field, so removals keep unvisited indexes stable.
            for (i = this._u_pivotCache._PivotCacheFields.Count - 1; i >= baseCount; i--)
            {
                PivotCacheField field = (PivotCacheField)this._u_pivotCache._PivotCacheFields[i];
                if (field.FieldType == CacheFieldType.GroupField)
                {
                    if (field._group._baseIndex == i1)
                    {
                        this._u_pivotCache._PivotCacheFields.Remove(field);
                    }
                }
            }
            if (calc)
            {
                foreach (PivotTable pt in tables)
                {
                    pt.CalculateData();
                }
            }
        }
    }
}
