/*
 * Represents one field of a pivot cache and holds its name, shared item values, optional formula
 * and grouping state. Two packed short bit sets, flags and options, feed most of the predicates. A
 * field's status comes from its formula first and then from Grouping, whose bzig index points to
 * the source field in the owning cache's cgij list; GetSourceField, GetDependentFields and
 * ClearGrouping all follow that link. ComputeNumericRange fills NumericRange lazily from the
 * shared items, and it is read back as numbers or dates. Grouping changes go through the cache,
 * then touch every pivot table built on it and can recalculate their data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed partial class CacheField
{
    /// <summary>
    /// The owning cache, set only by the constructors. Every lookup of sibling fields, the workbook
    /// and the pivot tables goes through it, and CopyFrom leaves it unchanged.
    /// </summary>
    [FieldFlag]
    private PivotCache pivotCache;

    internal int[] SharedIndexes;

    internal string Name;

    /// <summary>
    /// Item values read by the range, status, validity and comparison code; several checks treat
    /// null and empty differently.
    /// </summary>
    internal ValueCollection2 SharedItems;

    internal string Formula;

    /// <summary>
    /// Parsed formula bytes; ExportFormula returns null when they are absent, and HasFormulaContent
    /// counts either these or a non-empty Formula as a calculated field.
    /// </summary>
    internal byte[] FormulaTokens;

    /// <summary>
    /// References used by formula fields: each entry's xrn is an index into the cache's cgij list,
    /// and 65535 marks an entry that points at no field.
    /// </summary>
    internal List<CacheFieldItems> FieldRefs;

    internal ushort BaseFieldId;

    /// <summary>
    /// Null means the field has no grouping; otherwise its bzig is the cgij index of the field the
    /// grouping is built on.
    /// </summary>
    internal PivotGroupingState Grouping;

    /// <summary>
    /// Two-element [minimum, maximum] array that ComputeNumericRange fills lazily; it stays null
    /// until then, or when no range applies.
    /// </summary>
    internal double[] NumericRange;

    internal string Caption;

    internal string Label;

    internal int ItemCount;

    internal int FormatIndex;

    internal bool RangeGrouped;

    internal List<IdNamePair> PairedItems;

    /// <summary>
    /// Bits 1, 2, 4 and 8, read and written by the IsFlag and SetFlag methods and copied whole by
    /// CopyFrom.
    /// </summary>
    private short flags;

    internal short ExtraFlags;

    /// <summary>
    /// Bit set behind the Option methods, using bits 1, 2, 4, 8, 16, 32, 64, 128, 4096 (compact
    /// storage) and 16384; mask 6 tests bits 2 and 4 together, and mask 112 tests bits 16, 32 and
    /// 64.
    /// </summary>
    private short options;

    /// <summary>
    /// Starts at -1 and is carried over by CopyFrom.
    /// </summary>
    internal int PivotFieldIndex = -1;

    internal bool IsEnabled = true;

    /// <summary>
    /// Builds a plain field: g sets bit 4096, and e becomes the name without any check, so a null
    /// name is accepted here.
    /// </summary>
    internal CacheField(PivotCache c, string e, bool g)
    {
        this.pivotCache = c;
        this.SetCompactStorage(g);
        this.Name = e;
    }

    /// <summary>
    /// Builds a calculated field from name e and formula text g. The name must be non-empty. The
    /// field starts with compact storage, option bit 4, flag bit 4 and an empty FieldRefs list for
    /// the formula's references.
    /// </summary>
    internal CacheField(PivotCache c, string e, string g)
    {
        if (e == null || e == string.Empty)
        {
            throw new CellsException(ExceptionType.PivotTable, "sheet name cannot empty!");
        }
        this.pivotCache = c;
        this.SetCompactStorage(true);
        this.SetOptionFour(true);
        this.Name = e;
        this.Formula = g;
        this.FieldRefs = new List<CacheFieldItems>();
        this.SetFlag4(true);
    }

    internal PivotCache GetPivotCache()
    {
        return this.pivotCache;
    }

    internal bool HasRangeGroup()
    {
        return this.RangeGrouped;
    }

    internal bool HasPairedItems()
    {
        return this.PairedItems != null && this.PairedItems.Count > 0;
    }

    internal bool HasGroupingData()
    {
        return this.HasRangeGroup() || this.HasPairedItems();
    }

    /// <summary>
    /// Turns FormulaTokens back into text by passing all of them to pfo on a FormatOptions. A
    /// caller-supplied e is reused, and its adro is set to this field; otherwise a new one is built
    /// from the Workbook reached through pivotCache.cgic.cgjn.cjet().
    /// </summary>
    internal string ExportFormula(CellFlags2 c, FormatOptions e)
    {
        if (this.FormulaTokens == null)
        {
            return null;
        }
        Workbook g = this.pivotCache.cgic.cgjn.cjet();
        FormatOptions i = e;
        if (i == null)
        {
            i = new FormatOptions(g, c, false, g.FileFormat, !g.cisy());
        }
        i.adsg();
        i.adro = this;
        return i.pfo(this.FormulaTokens, 0, this.FormulaTokens.Length);
    }

    /// <summary>
    /// Converts the date to a serial number under the workbook's Date1904 setting, then passes it
    /// to ahno together with c.
    /// </summary>
    internal void SetDateBound(bool c, DateTime e)
    {
        double g = PivotValueConverter.DateTimeToDouble(e, this.pivotCache.cgic.cgjn.cjet().Settings.Date1904);
        this.ahno(c, g);
    }

    /// <summary>
    /// Returns [start, end] as dates and computes NumericRange first when needed; when no range can
    /// be computed, both elements are WorkbookConstants.DosEpoch1980.
    /// </summary>
    internal DateTime[] GetDateRange()
    {
        if (this.NumericRange == null)
        {
            this.ComputeNumericRange(true);
        }
        if (this.NumericRange == null)
        {
            return new DateTime[] { WorkbookConstants.DosEpoch1980, WorkbookConstants.DosEpoch1980 };
        }
        return new DateTime[]
        {
            PivotValueConverter.DoubleToDateTime(this.NumericRange[0], this.pivotCache.cgic.cgjn.cjet().Settings.Date1904),
            PivotValueConverter.DoubleToDateTime(this.NumericRange[1], this.pivotCache.cgic.cgjn.cjet().Settings.Date1904)
        };
    }

    /// <summary>
    /// Returns the cached NumericRange array itself, so any change the caller makes changes the
    /// field; when no range can be computed, it returns a fresh {0, 0} instead of null.
    /// </summary>
    internal double[] GetNumericRange()
    {
        if (this.NumericRange == null)
        {
            this.ComputeNumericRange(true);
        }
        if (this.NumericRange == null)
        {
            return new double[2];
        }
        return this.NumericRange;
    }

    /// <summary>
    /// Scans SharedItems for the smallest and largest value. It only does so when option 8 or
    /// option bit 2 or 4 is set, none of bits 16, 32 or 64 is set, and SharedItems is non-null;
    /// otherwise NumericRange keeps its previous value.
    /// </summary>
    internal void ComputeNumericRange(bool c)
    {
        // When c is true, there are no shared items yet, bit 16384 is clear and cgjh() is
        // non-null, cgjh().bjsc is called on this field first; the scan below then reads whatever
        // SharedItems holds afterward.
        if (c && this.SharedItems == null && !this.IsFlag16384() && this.GetPivotCache().cgjh() != null)
        {
            this.GetPivotCache().cgjh().bjsc(this);
        }
        bool isDate = this.IsOptionEight();
        bool hasNumbers = this.HasOptionTwoOrFour();
        if ((isDate || hasNumbers) && !this.HasAnyGroupOption() && this.SharedItems != null)
        {
            // Date mode starts the minimum at MaxSerial1900 and leaves the maximum at 0, while
            // number mode starts at MaxValue and MinValue. In number mode, an empty list therefore
            // leaves the minimum above the maximum.
            this.NumericRange = new double[2];
            if (!isDate)
            {
                this.NumericRange[0] = double.MaxValue;
                this.NumericRange[1] = double.MinValue;
            }
            else
            {
                this.NumericRange[0] = WorkbookConstants.MaxSerial1900;
            }
            int dateCount = 0;
            int textCount = 0;
            foreach (FormulaValue3 item in this.SharedItems)
            {
                switch (item.GetKind())
                {
                    // Date items widen the range in both modes and are counted for the end
                    // adjustment below.
                    case ValueKind7.DateTime:
                        dateCount++;
                        double date = item.GetNumber();
                        if (this.NumericRange[0] > date)
                        {
                            this.NumericRange[0] = date;
                        }
                        if (this.NumericRange[1] < date)
                        {
                            this.NumericRange[1] = date;
                        }
                        break;
                    case ValueKind7.Number:
                        // Plain numbers only count toward the range when option 8 is clear.
                        if (!isDate)
                        {
                            double number = item.GetNumber();
                            if (this.NumericRange[0] > number)
                            {
                                this.NumericRange[0] = number;
                            }
                            if (this.NumericRange[1] < number)
                            {
                                this.NumericRange[1] = number;
                            }
                        }
                        break;
                    case ValueKind7.String:
                        textCount++;
                        break;
                }
            }
            // Suppose every item is text or a date, at least one is a date, and the maximum is a
            // whole serial; then the maximum is raised by one, so dates 45000 and 45010 give
            // [45000, 45011]. Any number or Null item blocks this adjustment.
            if (textCount + dateCount == this.SharedItems.Count && dateCount > 0 && this.NumericRange[1] == (long)this.NumericRange[1])
            {
                this.NumericRange[1]++;
            }
        }
    }

    internal bool IsFlag1()
    {
        return (this.flags & 1) != 0;
    }

    internal void SetFlag1(bool c)
    {
        this.flags = DoubleFormatter.stt(this.flags, c, 1);
    }

    internal bool IsFlag2()
    {
        return (this.flags & 2) != 0;
    }

    internal void SetFlag2(bool c)
    {
        this.flags = DoubleFormatter.stt(this.flags, c, 2);
    }

    internal bool IsFlag4Unset()
    {
        return (this.flags & 4) == 0;
    }

    internal bool IsFlag4()
    {
        return (this.flags & 4) != 0;
    }

    internal void SetFlag4(bool c)
    {
        this.flags = DoubleFormatter.stt(this.flags, c, 4);
    }

    internal bool IsFlag8()
    {
        return (this.flags & 8) != 0;
    }

    internal void SetFlag8(bool c)
    {
        this.flags = DoubleFormatter.stt(this.flags, c, 8);
    }

    /// <summary>
    /// Copies c into this field. The arrays and PairedItems are rebuilt, and FieldRefs entries and
    /// Grouping are recreated and filled through xrq and CopyFrom. e decides whether SharedItems is
    /// copied and is passed on to Grouping.CopyFrom. Caption, Label, ItemCount, FormatIndex,
    /// SharedIndexes, ExtraFlags, IsEnabled and the owning cache are not copied. Where the source
    /// member is null, this field keeps its current value.
    /// </summary>
    internal void CopyFrom(CacheField c, bool e)
    {
        this.Name = c.Name;
        this.flags = c.flags;
        this.options = c.options;
        this.BaseFieldId = c.BaseFieldId;
        this.RangeGrouped = c.RangeGrouped;
        if (c.NumericRange != null)
        {
            this.NumericRange = new double[] { c.NumericRange[0], c.NumericRange[1] };
        }
        this.PivotFieldIndex = c.PivotFieldIndex;
        if (e && c.SharedItems != null)
        {
            int count = c.SharedItems.Count;
            this.SharedItems = new ValueCollection2(count);
            this.SharedItems.CopyFrom(c.SharedItems, null);
        }
        if (c.FieldRefs != null)
        {
            int num = c.FieldRefs.Count;
            this.FieldRefs = new List<CacheFieldItems>(num);
            for (int i = 0; i < num; i++)
            {
                CacheFieldItems item = new CacheFieldItems();
                item.xrq(c.FieldRefs[i]);
                this.FieldRefs.Add(item);
            }
        }
        if (c.Grouping != null)
        {
            // The new grouping state is created with this field as its owner before the copy.
            this.Grouping = new PivotGroupingState(this);
            this.Grouping.CopyFrom(c.Grouping, e);
        }
        this.Formula = c.Formula;
        if (c.FormulaTokens != null)
        {
            this.FormulaTokens = (byte[])c.FormulaTokens.Clone();
        }
        if (c.PairedItems != null)
        {
            this.PairedItems = new List<IdNamePair>();
            foreach (IdNamePair pair in c.PairedItems)
            {
                IdNamePair copy = new IdNamePair(pair.aywh, pair.aywi);
                this.PairedItems.Add(copy);
            }
        }
    }

    /// <summary>
    /// A formula takes precedence over any grouping. When Grouping is set and IsUngrouped is true,
    /// the result is RangeGroup or DiscreteGroup by kind. Otherwise a field with no shared items is
    /// a GroupChild, and one with items again falls to RangeGroup or DiscreteGroup. No grouping
    /// gives Normal.
    /// </summary>
    internal FieldStatus GetFieldStatus()
    {
        if (this.HasFormulaContent())
        {
            return FieldStatus.Calculated;
        }
        if (this.Grouping != null)
        {
            if (this.Grouping.IsUngrouped())
            {
                if (this.Grouping.GetGroupKind() == FilterType2.Range)
                {
                    return FieldStatus.RangeGroup;
                }
                return FieldStatus.DiscreteGroup;
            }
            else
            {
                if (this.SharedItems == null || this.SharedItems.Count == 0)
                {
                    return FieldStatus.GroupChild;
                }
                if (this.Grouping.GetGroupKind() == FilterType2.Range)
                {
                    return FieldStatus.RangeGroup;
                }
                return FieldStatus.DiscreteGroup;
            }
        }
        else
        {
            return FieldStatus.Normal;
        }
    }

    /// <summary>
    /// True only when bit 4096, flag bit 4 and bit 16384 are all clear.
    /// </summary>
    internal bool IsSimpleField()
    {
        return !this.IsCompactStorage() && !this.IsFlag4() && !this.IsFlag16384();
    }

    /// <summary>
    /// Needs compact storage and more than 255 shared items: 255 items give false and 256 give
    /// true.
    /// </summary>
    internal bool IsLargeItemList()
    {
        return this.IsCompactStorage() && this.SharedItems != null && this.SharedItems.Count > 255;
    }

    /// <summary>
    /// True when bit 2 or 4 is set and bits 8, 16, 32 and 64 are all clear.
    /// </summary>
    internal bool IsPureTextItems()
    {
        return this.HasOptionTwoOrFour() && !this.HasAnyGroupOption() && !this.IsOptionEight();
    }

    internal bool IsTextGroupOnly()
    {
        return this.HasOptionTwoOrFour() && !this.HasAnyGroupOption() && !this.IsOptionEight();
    }

    /// <summary>
    /// Needs bit 8 with bits 2, 4, 16, 32 and 64 all clear.
    /// </summary>
    internal bool IsDateGroupOnly()
    {
        return this.IsOptionEight() && !this.HasAnyGroupOption() && !this.HasOptionTwoOrFour();
    }

    /// <summary>
    /// Requires option bit 1 with every one of bits 2, 4, 8, 16, 32 and 64 clear.
    /// </summary>
    internal bool IsPlainItemsOnly()
    {
        return this.IsOptionOne() && !this.HasOptionTwoOrFour() && !this.IsOptionEight() && !this.HasAnyGroupOption() && !this.IsOptionTwo();
    }

    /// <summary>
    /// True when at least two of three groups are set: bits 2 or 4, bits 16, 32 or 64, and bit 8.
    /// </summary>
    internal bool IsMixedGroup()
    {
        return (this.HasOptionTwoOrFour() && this.HasAnyGroupOption()) || (this.IsOptionEight() && this.HasOptionTwoOrFour()) || (this.IsOptionEight() && this.HasAnyGroupOption());
    }

    internal bool UsesGroupingOrText()
    {
        return this.HasAnyGroupOption() || this.HasOptionTwoOrFour();
    }

    internal bool HasFormulaContent()
    {
        // Either tokens or non-empty text counts; an empty Formula string with null tokens does
        // not.
        return this.FormulaTokens != null || !string.IsNullOrEmpty(this.Formula);
    }

    internal FilterType2 GetGroupKind()
    {
        FilterType2 result;
        if (this.Grouping == null)
        {
            result = FilterType2.None;
        }
        else
        {
            result = this.Grouping.GetGroupKind();
        }
        return result;
    }

    internal bool HasGrouping()
    {
        return this.Grouping != null;
    }

    internal bool HasGroupItems()
    {
        return this.Grouping != null && this.Grouping.Items != null && this.Grouping.Items.Count != 0;
    }

    internal bool HasSharedItems()
    {
        return this.SharedItems != null && this.SharedItems.Count != 0;
    }

    /// <summary>
    /// Collects, in cgij order, the cache fields with status DiscreteGroup or GroupChild whose
    /// grouping's bzig equals the position of this field's source. GetSourceField returns null for
    /// a Calculated field, so this must not be called on one.
    /// </summary>
    internal CacheField[] GetDependentFields()
    {
        int i = this.GetSourceField().GetFieldPosition();
        List<CacheField> list = new List<CacheField>();
        for (int j = 0; j < this.pivotCache.cgij.Count; j++)
        {
            CacheField field = this.pivotCache.cgij[j];
            FieldStatus fieldStatus = field.GetFieldStatus();
            if (fieldStatus == FieldStatus.DiscreteGroup || fieldStatus == FieldStatus.GroupChild)
            {
                if (field.Grouping != null && field.Grouping.bzig == i)
                {
                    list.Add(field);
                }
            }
        }
        CacheField[] array = new CacheField[list.Count];
        for (int k = 0; k < list.Count; k++)
        {
            array[k] = list[k];
        }
        return array;
    }

    internal bool IsGroupedValues()
    {
        // True with any of bits 16, 32 or 64, or with bit 1 together with bit 8, 2 or 4.
        bool flag = this.HasAnyGroupOption() || (this.IsOptionOne() && (this.IsOptionEight() || this.HasOptionTwoOrFour()));

        return flag;
    }

    internal bool IsCompactStorage()
    {
        return (this.options & 4096) != 0;
    }

    internal void SetCompactStorage(bool c)
    {
        this.options = DoubleFormatter.stt(this.options, c, 4096);
    }

    internal bool IsFlag128()
    {
        return (this.options & 128) != 0;
    }

    internal void SetFlag128(bool c)
    {
        this.options = DoubleFormatter.stt(this.options, c, 128);
    }

    internal bool IsFlag16384()
    {
        return (this.options & 16384) != 0;
    }

    internal void SetFlag16384(bool c)
    {
        this.options = DoubleFormatter.stt(this.options, c, 16384);
    }

    /// <summary>
    /// True only for one or two shared items that are all of kind Null; a null SharedItems, zero
    /// items or more than two items give false.
    /// </summary>
    internal bool HasOnlyZeroValues()
    {
        bool result;
        if (this.SharedItems != null)
        {
            int count = this.SharedItems.Count;
            if (count > 2 || count == 0)
            {
                result = false;
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    if (this.SharedItems[i].GetKind() != ValueKind7.Null)
                    {
                        result = false;
                        return result;
                    }
                }
                result = true;
            }
        }
        else
        {
            result = false;
        }
        return result;
    }

    internal bool IsOptionOne()
    {
        return (this.options & 1) != 0;
    }

    internal void SetOptionOne(bool c)
    {
        this.options = DoubleFormatter.stt(this.options, c, 1);
    }

    internal bool IsOptionTwo()
    {
        return (this.options & 2) != 0;
    }

    internal void SetOptionTwo(bool c)
    {
        this.options = DoubleFormatter.stt(this.options, c, 2);
    }

    /// <summary>
    /// Bit 8 always makes this false. With shared items present, bit 2 is required, and when bit 4
    /// is also set, any Number item that is not an empty result makes it false. With no items, the
    /// answer is just bit 2.
    /// </summary>
    internal bool IsOptionTwoValid()
    {
        bool flag = this.IsOptionEight();
        bool result;
        if (flag)
        {
            result = false;
        }
        else
        {
            if (this.SharedItems != null && this.SharedItems.Count != 0)
            {
                if (this.IsOptionTwo())
                {
                    if (this.IsOptionFour())
                    {
                        foreach (FormulaValue3 item in this.SharedItems)
                        {
                            if (item.GetKind() == ValueKind7.Number && !item.IsEmptyResult())
                            {
                                result = false;
                                return result;
                            }
                        }
                    }
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = this.IsOptionTwo();
            }
        }
        return result;
    }

    internal bool IsOptionFour()
    {
        return (this.options & 4) != 0;
    }

    internal void SetOptionFour(bool c)
    {
        this.options = DoubleFormatter.stt(this.options, c, 4);
    }

    internal bool HasOptionTwoOrFour()
    {
        return (this.options & 6) != 0;
    }

    internal bool IsOptionEight()
    {
        return (this.options & 8) != 0;
    }

    internal void SetOptionEight(bool c)
    {
        this.options = DoubleFormatter.stt(this.options, c, 8);
    }

    internal bool IsOptionSixteen()
    {
        return (this.options & 16) != 0;
    }

    internal void SetOptionSixteen(bool c)
    {
        this.options = DoubleFormatter.stt(this.options, c, 16);
    }

    internal bool IsOptionThirtyTwo()
    {
        return (this.options & 32) != 0;
    }

    internal void SetOptionThirtyTwo(bool c)
    {
        this.options = DoubleFormatter.stt(this.options, c, 32);
    }

    internal bool IsOptionSixtyFour()
    {
        return (this.options & 64) != 0;
    }

    /// <summary>
    /// Sets or clears bit 64 directly; -65 is every bit except 64.
    /// </summary>
    internal void SetOptionSixtyFour(bool c)
    {
        if (c)
        {
            this.options |= 64;
            return;
        }
        this.options &= -65;
    }

    internal bool HasAnyGroupOption()
    {
        return (this.options & 112) != 0;
    }

    /// <summary>
    /// Needs a NumericRange. With bit 8 set, both bounds must lie between 0 and MaxSerial1900;
    /// otherwise bit 2 or 4 must be set, and the values are not checked.
    /// </summary>
    internal bool IsValidRange()
    {
        bool flag = this.NumericRange != null;
        if (flag)
        {
            if (this.IsOptionEight())
            {
                for (int i = 0; i < 2; i++)
                {
                    if (this.NumericRange[i] < 0.0 || this.NumericRange[i] > WorkbookConstants.MaxSerial1900)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            else if (!this.HasOptionTwoOrFour())
            {
                flag = false;
            }
        }
        return flag;
    }

    /// <summary>
    /// ORs in only c's bits 16, 32 and 64; bits already set here are never cleared.
    /// </summary>
    internal void MergeGroupOptions(CacheField c)
    {
        this.options |= (short)(c.options & 112);
    }

    /// <summary>
    /// Finds this field's index in the cache's cgij list by reference; a field not in the list also
    /// yields 0, the same as the first field.
    /// </summary>
    internal int GetFieldPosition()
    {
        int num = 0;
        foreach (CacheField current in this.pivotCache.cgij)
        {
            if (current == this)
            {
                return num;
            }
            num++;
        }
        return 0;
    }

    /// <summary>
    /// Compares the two item lists element by element with IsEqualTo. Both SharedItems must be
    /// non-null, and two empty lists compare equal.
    /// </summary>
    internal bool HasEqualSharedItems(CacheField c)
    {
        if (this.SharedItems.Count != c.SharedItems.Count)
        {
            return false;
        }
        if (this.SharedItems.Count == 0)
        {
            return true;
        }
        // For more than 1024 items, the first, middle and last items are checked first so that a
        // mismatch there returns early; with 2001 items, these are 0, 1000 and 2000. The full scan
        // still follows.
        if (this.SharedItems.Count > 1024)
        {
            int[] array = new int[]
            {
                0,
                (c.SharedItems.Count - 1) / 2,
                c.SharedItems.Count - 1
            };
            for (int i = 0; i < array.Length; i++)
            {
                FormulaValue3 value = this.SharedItems[array[i]];
                FormulaValue3 obj = c.SharedItems[array[i]];
                if (!value.IsEqualTo(obj))
                {
                    return false;
                }
            }
        }
        for (int i = 0; i < this.SharedItems.Count; i++)
        {
            FormulaValue3 value = this.SharedItems[i];
            FormulaValue3 obj = c.SharedItems[i];
            if (!value.IsEqualTo(obj))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Normal and group fields are their own source; a group child's source is the cgij entry at
    /// its grouping's bzig, and a Calculated field gives null.
    /// </summary>
    internal CacheField GetSourceField()
    {
        FieldStatus fieldStatus = this.GetFieldStatus();
        CacheField result = null;
        switch (fieldStatus)
        {
            case FieldStatus.Normal:
            case FieldStatus.RangeGroup:
            case FieldStatus.DiscreteGroup:
                result = this;
                break;
            case FieldStatus.GroupChild:
            {
                int bzig = this.Grouping.bzig;
                result = this.pivotCache.cgij[bzig];
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Asks the cache, through cgje, to build the grouping for this field, then updates every pivot
    /// table on the cache. When e is set, g and o replace the start i and end v with this field's
    /// computed minimum and maximum. y adds a new pivot field to each table, placed where the
    /// original field or an existing grouped field sat. by recalculates every table at the end.
    /// </summary>
    internal void ApplyPivotGrouping(PivotGroupByType c, bool e, bool g, double i, bool o, double v, double x, bool y, bool @as, DiscreteGroupItem[] bv, bool by)
    {
        double col = i;
        double day = v;
        double[] array = null;
        // The range is fetched at most once and shared by both replacements.
        if (g && e)
        {
            array = this.GetNumericRange();
            col = array[0];
        }
        if (o && e)
        {
            if (array == null)
            {
                array = this.GetNumericRange();
            }
            day = array[1];
        }
        CacheField groupField = this.pivotCache.cgje(this, c, g, col, o, day, x, y, bv);
        PivotTable[] pivotTables = this.pivotCache.GetPivotTables();
        foreach (PivotTable pivotTable in pivotTables)
        {
            PivotField pivotField = null;
            int num = -1;
            int num2 = -1;
            // Finds the table's base field bound to this cache field. Every table needs one,
            // because pivotField is dereferenced without a check.
            for (int k = 0; k < pivotTable.BaseFields.Count; k++)
            {
                PivotField pivotField2 = pivotTable.BaseFields[k];
                if (pivotField2.cgkr == this)
                {
                    pivotField = pivotField2;
                    num2 = k;
                    break;
                }
            }
            PivotField pivotField3 = pivotField;
            PivotFieldType pivotFieldType = pivotField.cgkp;
            // Scanning from the end, a placed base field whose grouping's bzig equals num2 stops
            // the scan and supplies the type and position. Reaching the original field records its
            // own type and position and keeps scanning lower indices.
            if (y)
            {
                for (int l = pivotTable.BaseFields.Count - 1; l >= 0; l--)
                {
                    PivotField pivotField4 = pivotTable.BaseFields[l];
                    if (pivotField4 == pivotField)
                    {
                        pivotFieldType = pivotField4.cgkp;
                        num = pivotField4.Position;
                    }
                    else if (pivotField4.cgkp != PivotFieldType.Undefined && pivotField4.cgkr.HasGrouping() && pivotField4.cgkr.Grouping.bzig == num2)
                    {
                        pivotFieldType = pivotField4.cgkp;
                        num = pivotField4.Position;
                        break;
                    }
                }
            }
            if (y)
            {
                // The new field is appended to BaseFields with outline, compact and top-subtotal
                // display turned on.
                pivotField3 = PivotField.cgkv(pivotTable, pivotTable.BaseFields.Count, true);
                pivotTable.BaseFields.cglr(pivotField3);
                pivotField3.ShowInOutlineForm = true;
                pivotField3.ShowInCompactForm = true;
                pivotField3.ShowSubtotalAtTop = true;
                // When @as is set and no discrete items are given, cglp is called with the
                // original field on the collection of its type.
                if (@as && bv == null)
                {
                    pivotTable.GetFields(pivotFieldType).cglp(pivotField);
                }
                if (pivotFieldType != PivotFieldType.Undefined)
                {
                    PivotFieldCollection fields = pivotTable.RowFields;
                    switch (pivotFieldType)
                    {
                        case PivotFieldType.Column:
                            fields = pivotTable.ColumnFields;
                            break;
                        case PivotFieldType.Page:
                            fields = pivotTable.PageFields;
                            break;
                        case PivotFieldType.Data:
                            fields = pivotTable.DataFields;
                            break;
                    }
                    // A position of -1 or past the end appends; otherwise the new field goes in at
                    // that position. Row is the default collection, and Column, Page and Data
                    // switch it.
                    if (num == -1 || num >= fields.Count)
                    {
                        fields.Add(pivotField3);
                    }
                    else
                    {
                        fields.cglp(pivotField3, num);
                    }
                }
                pivotField3.IsAutoSubtotals = false;
                pivotField3.cgkp = pivotFieldType;
            }
            // Whichever field ends up in pivotField3, the new one or the original, receives the
            // group field's item count through cgkx.
            pivotField3.cgkx(groupField.Grouping.Items.Count);
        }
        if (by)
        {
            foreach (PivotTable pivotTable2 in pivotTables)
            {
                pivotTable2.CalculateData();
            }
        }
    }

    /// <summary>
    /// Removes grouping from this field and from the fields built on it, then adjusts each pivot
    /// table's fields to match. Normal and Calculated fields return at once, while a group child
    /// first clears its source field and then itself. c recalculates every table at the end.
    /// </summary>
    internal void ClearGrouping(bool c)
    {
        // The status is read before Grouping is set to null, because later steps branch on the old
        // status.
        FieldStatus fieldStatus = this.GetFieldStatus();
        if (fieldStatus != FieldStatus.RangeGroup && fieldStatus != FieldStatus.DiscreteGroup)
        {
            if (fieldStatus != FieldStatus.GroupChild)
            {
                return;
            }
            int bzig = this.Grouping.bzig;
            this.pivotCache.cgij[bzig].ClearGrouping(c);
        }
        this.Grouping = null;
        // num is this field's index in cgij; the loops below compare grouping bzig and cgkq values
        // against it.
        int num = this.GetFieldPosition();
        PivotTable[] pivotTables = this.pivotCache.GetPivotTables();
        foreach (PivotTable pivotTable in pivotTables)
        {
            PivotFieldCollection pivotFieldCollection = null;
            bool flag = false;
            int num3 = -1;
            // The first placed base field with cgkz() true whose grouping refers to num supplies
            // the collection and position into which the original field is restored. flag notes an
            // unplaced base field whose cgkq is num, seen before that match.
            for (int num4 = 0; num4 < pivotTable.BaseFields.Count; num4++)
            {
                PivotField pivotField = pivotTable.BaseFields[num4];
                if (pivotField.cgkz() && pivotField.cgkr.Grouping.bzig == num && pivotField.cgkp != PivotFieldType.Undefined)
                {
                    pivotFieldCollection = ((pivotField.cgkp == PivotFieldType.Row) ? pivotTable.RowFields : (pivotField.cgkp == PivotFieldType.Page) ? pivotTable.PageFields : (pivotField.cgkp == PivotFieldType.Data) ? pivotTable.DataFields : pivotTable.ColumnFields);
                    num3 = pivotField.Position;
                    break;
                }
                if (pivotField.cgkq == num && pivotField.cgkp == PivotFieldType.Undefined)
                {
                    flag = true;
                }
            }
            // Walks BaseFields from the end, which keeps lower indices valid if cgqs removes
            // entries. A DiscreteGroup field bound to this one gets cgkv and fresh items, and base
            // fields of the group children of num are passed to cgqs.
            for (int i = pivotTable.BaseFields.Count - 1; i >= 0; i--)
            {
                PivotField pivotField2 = pivotTable.BaseFields[i];
                if (pivotField2.cgkr == this)
                {
                    if (fieldStatus == FieldStatus.DiscreteGroup)
                    {
                        pivotField2.cgkv();
                        pivotField2.InitPivotItems();
                    }
                }
                else if (pivotField2.cgkr.GetFieldStatus() == FieldStatus.GroupChild && pivotField2.cgkr.Grouping.bzig == num)
                {
                    pivotTable.cgqs(pivotField2);
                }
            }
            if (flag && pivotFieldCollection != null)
            {
                // The position is clamped to the collection's end before the base field at index
                // num is inserted.
                if (num3 >= pivotFieldCollection.Count)
                {
                    num3 = pivotFieldCollection.Count;
                }
                pivotFieldCollection.cglp(pivotTable.BaseFields[num], num3);
            }
            // Resets each cgkq to the field's own index, starting from cgpe.xyt().
            for (int num5 = pivotTable.cgpe.xyt(); num5 < pivotTable.BaseFields.Count; num5++)
            {
                pivotTable.BaseFields[num5].cgkq = num5;
            }
        }
        int start = this.pivotCache.xyt();
        // Removes the group-child cache fields of num from the end down to pivotCache.xyt(), so
        // removals don't shift entries still to be checked.
        for (int num6 = this.pivotCache.cgij.Count - 1; num6 >= start; num6--)
        {
            CacheField field = this.pivotCache.cgij[num6];
            if (field.GetFieldStatus() == FieldStatus.GroupChild && field.Grouping.bzig == num)
            {
                this.pivotCache.cgij.Remove(field);
            }
        }
        if (c)
        {
            foreach (PivotTable pivotTable2 in pivotTables)
            {
                pivotTable2.CalculateData();
            }
        }
    }

    /// <summary>
    /// Returns the FieldRefs index of the field named c, comparing names through ToUpper. It
    /// appends a new reference when the name exists in the cache but not yet in FieldRefs, and
    /// returns -1 when no such field exists. FieldRefs must be non-null.
    /// </summary>
    internal int FindFieldIndex(string c)
    {
        List<CacheField> fields = this.pivotCache.cgij;
        string text = c.ToUpper();
        // A leading quote drops the first and last characters, so 'sales' becomes SALES.
        if (text.Length > 1 && text[0] == '\'')
        {
            text = text.Substring(1, text.Length - 2);
        }
        List<CacheFieldItems> list = this.FieldRefs;
        int result = -1;
        for (int j = 0; j < list.Count; j++)
        {
            CacheFieldItems fieldRef = list[j];
            if (fieldRef.xrn != 65535 && fields[(int)fieldRef.xrn].Name.ToUpper().Equals(text))
            {
                result = j;
                break;
            }
        }
        // For example, if cgij holds SALES at index 3 and FieldRefs has two entries, a reference
        // to 3 is appended and 2 is returned.
        if (result == -1)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                if (fields[i].Name.ToUpper().Equals(text))
                {
                    result = list.Count;
                    list.Add(new CacheFieldItems(i));
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Name of the field that FieldRefs[c] points at, falling back to cgjl() when that name is
    /// null, and wrapped in single quotes when NameFormatter2.biud returns true.
    /// </summary>
    internal string GetFieldName(int c)
    {
        CacheFieldItems fieldRef = this.FieldRefs[c];
        string text = this.pivotCache.cgij[(int)fieldRef.xrn].Name;
        string result = string.Empty;
        if (text == null)
        {
            result = this.pivotCache.cgjl();
        }
        else
        {
            result = text;
        }
        if (NameFormatter2.biud(result))
        {
            result = '\'' + result + '\'';
        }
        return result;
    }

    /// <summary>
    /// Writes field reference e into c: #REF! for the 65535 marker, otherwise the field's name, or
    /// cgjl() when the name is null.
    /// </summary>
    internal void AppendFieldName(StringBuilder c, int e)
    {
        CacheFieldItems fieldRef = this.FieldRefs[e];
        if (fieldRef.xrn == 65535)
        {
            c.Append("#REF!");
            return;
        }
        string text = this.pivotCache.cgij[(int)fieldRef.xrn].Name;
        string text2 = string.Empty;
        if (text == null)
        {
            text2 = this.pivotCache.cgjl();
        }
        else
        {
            text2 = text;
        }
        // Plain numeric text is quoted with any inner apostrophes doubled, so 123 is written as
        // '123'.
        if (FormulaTextHelper.IsPlainNumericText(text2))
        {
            c.Append('\'');
            c.Append(text2.Replace("'", "''"));
            c.Append('\'');
            return;
        }
        c.Append(text2);
    }
}
