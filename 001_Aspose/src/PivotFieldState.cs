/*
 * Holds the state of one pivot field: a subtotal selection mask, names and caption, a format
 * index, auto-show settings, an optional PivotArea, and two packed flag words. Most members are
 * single-bit getters and setters over flagBits and extendedFlagBits. SetFlagsFromBits and
 * SetExtraFlagsFromBits unpack another bit layout into the extended word. The PivotArea's filters
 * also store item indexes: a filter on field 65534 holds one hidden item, and filters on other
 * fields produce field/item pairs for GetItemIndexes.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotFieldState
{
    /// <summary>
    /// Filters with this field index refer to the data field, not a base field. GetItemIndexes
    /// skips them, and FindHiddenFilterItem and SetHiddenItem use only them.
    /// </summary>
    private const int DataFieldIndex = 65534;

    /// <summary>
    /// Bit mask of selected subtotals, one bit per subtotal across 16 bits; CountSelected counts
    /// its set bits.
    /// </summary>
    internal ushort subtotalMask;
    internal string name;
    [FieldFlag]
    internal PivotField pivotField;
    internal short formatIndex;
    internal string caption;
    internal string displayName;
    internal string sourceName;
    /// <summary>
    /// Optional. When null, GetItemIndexes returns null and FindHiddenFilterItem returns -1;
    /// SetHiddenItem creates it on demand.
    /// </summary>
    internal PivotArea area;
    internal int autoShowCount;
    internal short autoShowRank;
    /// <summary>
    /// Packed booleans for the IsFlagN/SetFlagN pairs, which use bits 0 to 9.
    /// </summary>
    internal int flagBits;
    /// <summary>
    /// Packed booleans for the IsExtFlagN/SetExtFlagN pairs. Bit 10 (1024) has no accessor, and bit
    /// 18 is read and written with inverted sense.
    /// </summary>
    internal int extendedFlagBits;

    internal PivotFieldState(PivotField pivotField)
    {
        this.pivotField = pivotField;
        // Defaults: subtotal mask 1, auto-show count 10 and rank -1. flagBits has only Flag5 (bit
        // 4, value 16) set.
        subtotalMask = 1;
        autoShowCount = 10;
        autoShowRank = -1;
        flagBits = 16;
        extendedFlagBits = 303455;
    }

    /// <summary>
    /// Unlike the constructor, this clears every flagBits bit, Flag5 included, and sets
    /// extendedFlagBits to 40991 instead of 303455.
    /// </summary>
    internal void ResetFlags()
    {
        flagBits = 0;
        extendedFlagBits = 40991;
    }

    /// <summary>
    /// Copies the scalar state but keeps this instance's pivotField. A source area is not shared: a
    /// new PivotArea is made on this field's pivot table and filled through PivotArea.CopyFrom.
    /// </summary>
    internal void CopyFrom(PivotFieldState source, CopyOptions options)
    {
        name = source.name;
        subtotalMask = source.subtotalMask;
        flagBits = source.flagBits;
        extendedFlagBits = source.extendedFlagBits;
        sourceName = source.sourceName;
        displayName = source.displayName;
        formatIndex = source.formatIndex;
        caption = source.caption;
        autoShowCount = source.autoShowCount;
        autoShowRank = source.autoShowRank;
        if (source.area != null)
        {
            area = new PivotArea(pivotField.GetPivotTable());
            area.CopyFrom(source.area, options);
        }
    }

    internal short CountSelected()
    {
        // Masks 1 and 0 return at once. Any other mask has its 16 bits counted; for example, a
        // mask of 6 (bits 1 and 2) gives 2.
        if (subtotalMask == 1)
        {
            return 1;
        }
        if (subtotalMask == 0)
        {
            return 0;
        }
        int count = 0;
        for (int bit = 0; bit < 16; bit++)
        {
            count += subtotalMask >> bit & 1;
        }
        return (short)count;
    }

    internal string GetCaption()
    {
        return caption;
    }

    internal void SetCaption(string value)
    {
        caption = value;
    }

    internal int[] GetItemIndexes(bool useRawIndexes)
    {
        // Returns null when there is no area or no filter. It also returns null when there is just
        // one filter, so a single filter never yields pairs.
        if (area == null || area.Filters.Count == 0)
        {
            return null;
        }
        PivotAreaFilterCollection filters = area.Filters;
        int filterCount = filters.Count;
        if (filterCount > 1)
        {
            // Sized for every filter, then trimmed to the pairs actually written.
            int[] indexes = new int[filterCount * 2];
            int position = 0;
            for (int i = 0; i < filterCount; i++)
            {
                PivotAreaFilter filter = filters[i];
                // Only filters with a non-empty selection on a base field count. Each adds two
                // values: the field index, then the first selected item.
                if (filter.Selection != null && filter.Selection.GetCount() != 0 && filter.GetFieldIndex() != DataFieldIndex)
                {
                    indexes[position++] = filter.GetFieldIndex();
                    // The base field is looked up in both modes, so the filter's field index must
                    // be a valid BaseFields index even when raw indexes are asked for.
                    PivotField baseField = pivotField.GetPivotTable().BaseFields[filter.GetFieldIndex()];
                    if (useRawIndexes)
                    {
                        // Raw mode returns the stored selection value. Otherwise that value
                        // indexes the base field's PivotItems, and the item's SourceIndex is
                        // returned. Example: filters on fields 2 and 5 selecting items 3 and 0
                        // give {2, 3, 5, 0} in raw mode.
                        indexes[position++] = filter.Selection[0];
                    }
                    else
                    {
                        indexes[position++] = baseField.PivotItems[filter.Selection[0]].SourceIndex;
                    }
                }
            }
            // The array is trimmed to the values written; when no filter qualifies, the result is
            // an empty array, not null.
            System.Array.Resize(ref indexes, position);
            return indexes;
        }
        return null;
    }

    /// <summary>
    /// Returns the first selected item of the first data-field filter with a non-empty selection.
    /// Returns -1 when there is no area or no such filter. SetHiddenItem writes the same slot.
    /// </summary>
    internal int FindHiddenFilterItem()
    {
        if (area == null)
        {
            return -1;
        }
        PivotAreaFilterCollection filters = area.Filters;
        int filterCount = filters.Count;
        for (int i = 0; i < filterCount; i++)
        {
            PivotAreaFilter filter = filters[i];
            if (filter.Selection != null && filter.Selection.GetCount() != 0 && filter.GetFieldIndex() == DataFieldIndex)
            {
                return filter.Selection[0];
            }
        }
        return -1;
    }

    internal void SetHiddenItem(int item)
    {
        // Passing -1 drops the whole area, including any ordinary item filters, so
        // FindHiddenFilterItem returns -1 again afterwards.
        if (item == -1)
        {
            area = null;
            return;
        }
        if (area == null)
        {
            area = new PivotArea(pivotField.GetPivotTable());
            area.OnlyData = false;
        }
        PivotAreaFilterCollection filters = area.Filters;
        int filterCount = filters.Count;
        for (int i = 0; i < filterCount; i++)
        {
            PivotAreaFilter filter = filters[i];
            if (filter.Selection != null && filter.Selection.GetCount() != 0 && filter.GetFieldIndex() == DataFieldIndex)
            {
                // An existing data-field filter is updated in place, so repeated calls never add a
                // second one.
                filter.Selection[0] = item;
                return;
            }
        }
        // No data-field filter exists yet, so one is appended. It matches what CreateHiddenFilter
        // builds: field 65534, type Data, not selected, with the item as its only selection.
        PivotAreaFilter newFilter = new PivotAreaFilter();
        newFilter.SetFieldIndex((ushort)DataFieldIndex);
        newFilter.SetFieldType(PivotFieldType.Data);
        newFilter.Selected = false;
        newFilter.Selection.Add(item);
        area.Filters.AddFilter(newFilter);
    }

    /// <summary>
    /// Builds the same data-field filter that SetHiddenItem appends, but leaves this instance's
    /// area untouched.
    /// </summary>
    internal static PivotAreaFilter CreateHiddenFilter(int item)
    {
        PivotAreaFilter filter = new PivotAreaFilter();
        filter.SetFieldIndex((ushort)DataFieldIndex);
        filter.SetFieldType(PivotFieldType.Data);
        filter.Selected = false;
        filter.Selection.Add(item);
        return filter;
    }

    internal short GetAutoShowRank()
    {
        return autoShowRank;
    }

    internal void SetAutoShowRank(short value)
    {
        autoShowRank = value;
    }

    /// <summary>
    /// Each IsFlagN/SetFlagN pair owns one bit of flagBits: Flag1 is bit 0 (1), through Flag10,
    /// which is bit 9 (512).
    /// </summary>
    internal bool IsFlag1()
    {
        return (flagBits & 1) != 0;
    }

    internal void SetFlag1(bool value)
    {
        // The setter clears its bit with the complement mask (-2 is ~1), then ORs the bit back in
        // only when value is true, so other bits stay unchanged. For example, flagBits 16 with
        // SetFlag1(true) becomes 17.
        flagBits &= -2;
        flagBits |= value ? 1 : 0;
    }

    internal bool IsFlag2()
    {
        return (flagBits & 2) != 0;
    }

    internal void SetFlag2(bool value)
    {
        flagBits &= -3;
        flagBits |= value ? 2 : 0;
    }

    internal bool IsFlag3()
    {
        return (flagBits & 4) != 0;
    }

    internal void SetFlag3(bool value)
    {
        flagBits &= -5;
        flagBits |= value ? 4 : 0;
    }

    internal bool IsFlag4()
    {
        return (flagBits & 8) != 0;
    }

    internal void SetFlag4(bool value)
    {
        flagBits &= -9;
        flagBits |= value ? 8 : 0;
    }

    internal bool IsFlag5()
    {
        return (flagBits & 16) != 0;
    }

    internal void SetFlag5(bool value)
    {
        flagBits &= -17;
        flagBits |= value ? 16 : 0;
    }

    internal bool IsFlag6()
    {
        return (flagBits & 32) != 0;
    }

    internal void SetFlag6(bool value)
    {
        flagBits &= -33;
        flagBits |= value ? 32 : 0;
    }

    internal bool IsFlag7()
    {
        return (flagBits & 64) != 0;
    }

    internal void SetFlag7(bool value)
    {
        flagBits &= -65;
        flagBits |= value ? 64 : 0;
    }

    internal bool IsFlag8()
    {
        return (flagBits & 128) != 0;
    }

    internal void SetFlag8(bool value)
    {
        flagBits &= -129;
        flagBits |= value ? 128 : 0;
    }

    internal bool IsFlag9()
    {
        return (flagBits & 256) != 0;
    }

    internal void SetFlag9(bool value)
    {
        flagBits &= -257;
        flagBits |= value ? 256 : 0;
    }

    internal bool IsFlag10()
    {
        return (flagBits & 512) != 0;
    }

    internal void SetFlag10(bool value)
    {
        flagBits &= -513;
        flagBits |= value ? 512 : 0;
    }

    /// <summary>
    /// Ext flags 1 to 10 map to bits 0 to 9 of extendedFlagBits; each setter clears and then
    /// conditionally sets its bit, like SetFlag1.
    /// </summary>
    internal bool IsExtFlag1()
    {
        return (extendedFlagBits & 1) != 0;
    }

    internal void SetExtFlag1(bool value)
    {
        extendedFlagBits &= -2;
        extendedFlagBits |= value ? 1 : 0;
    }

    internal bool IsExtFlag2()
    {
        return (extendedFlagBits & 2) != 0;
    }

    internal void SetExtFlag2(bool value)
    {
        extendedFlagBits &= -3;
        extendedFlagBits |= value ? 2 : 0;
    }

    internal bool IsExtFlag3()
    {
        return (extendedFlagBits & 4) != 0;
    }

    internal void SetExtFlag3(bool value)
    {
        extendedFlagBits &= -5;
        extendedFlagBits |= value ? 4 : 0;
    }

    internal bool IsExtFlag4()
    {
        return (extendedFlagBits & 8) != 0;
    }

    internal void SetExtFlag4(bool value)
    {
        extendedFlagBits &= -9;
        extendedFlagBits |= value ? 8 : 0;
    }

    internal bool IsExtFlag5()
    {
        return (extendedFlagBits & 16) != 0;
    }

    internal void SetExtFlag5(bool value)
    {
        extendedFlagBits &= -17;
        extendedFlagBits |= value ? 16 : 0;
    }

    internal bool IsExtFlag6()
    {
        return (extendedFlagBits & 32) != 0;
    }

    internal void SetExtFlag6(bool value)
    {
        extendedFlagBits &= -33;
        extendedFlagBits |= value ? 32 : 0;
    }

    internal bool IsExtFlag7()
    {
        return (extendedFlagBits & 64) != 0;
    }

    internal void SetExtFlag7(bool value)
    {
        extendedFlagBits &= -65;
        extendedFlagBits |= value ? 64 : 0;
    }

    internal bool IsExtFlag8()
    {
        return (extendedFlagBits & 128) != 0;
    }

    internal void SetExtFlag8(bool value)
    {
        extendedFlagBits &= -129;
        extendedFlagBits |= value ? 128 : 0;
    }

    internal bool IsExtFlag9()
    {
        return (extendedFlagBits & 256) != 0;
    }

    internal void SetExtFlag9(bool value)
    {
        extendedFlagBits &= -257;
        extendedFlagBits |= value ? 256 : 0;
    }

    internal bool IsExtFlag10()
    {
        return (extendedFlagBits & 512) != 0;
    }

    internal void SetExtFlag10(bool value)
    {
        extendedFlagBits &= -513;
        extendedFlagBits |= value ? 512 : 0;
    }

    /// <summary>
    /// From here the ext flag number equals the bit number: ext flag 11 is bit 11 (2048), and bit
    /// 10 (1024) is skipped.
    /// </summary>
    internal bool IsExtFlag11()
    {
        return (extendedFlagBits & 2048) != 0;
    }

    internal void SetExtFlag11(bool value)
    {
        extendedFlagBits &= -2049;
        extendedFlagBits |= value ? 2048 : 0;
    }

    internal bool IsExtFlag12()
    {
        return (extendedFlagBits & 4096) != 0;
    }

    internal void SetExtFlag12(bool value)
    {
        extendedFlagBits &= -4097;
        extendedFlagBits |= value ? 4096 : 0;
    }

    internal bool IsExtFlag13()
    {
        return (extendedFlagBits & 8192) != 0;
    }

    internal void SetExtFlag13(bool value)
    {
        extendedFlagBits &= -8193;
        extendedFlagBits |= value ? 8192 : 0;
    }

    internal bool IsExtFlag14()
    {
        return (extendedFlagBits & 16384) != 0;
    }

    internal void SetExtFlag14(bool value)
    {
        extendedFlagBits &= -16385;
        extendedFlagBits |= value ? 16384 : 0;
    }

    internal bool IsExtFlag15()
    {
        return (extendedFlagBits & 32768) != 0;
    }

    internal void SetExtFlag15(bool value)
    {
        extendedFlagBits &= -32769;
        extendedFlagBits |= value ? 32768 : 0;
    }

    internal bool IsExtFlag16()
    {
        return (extendedFlagBits & 65536) != 0;
    }

    internal void SetExtFlag16(bool value)
    {
        extendedFlagBits &= -65537;
        extendedFlagBits |= value ? 65536 : 0;
    }

    internal bool IsExtFlag17()
    {
        return (extendedFlagBits & 131072) != 0;
    }

    internal void SetExtFlag17(bool value)
    {
        extendedFlagBits &= -131073;
        extendedFlagBits |= value ? 131072 : 0;
    }

    /// <summary>
    /// Inverted sense: returns true when bit 18 (262144) is clear.
    /// </summary>
    internal bool IsExtFlag18Clear()
    {
        return (extendedFlagBits & 262144) == 0;
    }

    internal void SetExtFlag18Clear(bool value)
    {
        extendedFlagBits &= -262145;
        // Matches the inverted getter: true leaves bit 18 cleared, and false sets it.
        extendedFlagBits |= value ? 0 : 262144;
    }

    /// <summary>
    /// Ext flags 19 to 24 use bits 19 to 24 with the normal, non-inverted sense.
    /// </summary>
    internal bool IsExtFlag19()
    {
        return (extendedFlagBits & 524288) != 0;
    }

    internal void SetExtFlag19(bool value)
    {
        extendedFlagBits &= -524289;
        extendedFlagBits |= value ? 524288 : 0;
    }

    internal bool IsExtFlag20()
    {
        return (extendedFlagBits & 1048576) != 0;
    }

    internal void SetExtFlag20(bool value)
    {
        extendedFlagBits &= -1048577;
        extendedFlagBits |= value ? 1048576 : 0;
    }

    internal bool IsExtFlag21()
    {
        return (extendedFlagBits & 2097152) != 0;
    }

    internal void SetExtFlag21(bool value)
    {
        extendedFlagBits &= -2097153;
        extendedFlagBits |= value ? 2097152 : 0;
    }

    internal bool IsExtFlag22()
    {
        return (extendedFlagBits & 4194304) != 0;
    }

    internal void SetExtFlag22(bool value)
    {
        extendedFlagBits &= -4194305;
        extendedFlagBits |= value ? 4194304 : 0;
    }

    internal bool IsExtFlag23()
    {
        return (extendedFlagBits & 8388608) != 0;
    }

    internal void SetExtFlag23(bool value)
    {
        extendedFlagBits &= -8388609;
        extendedFlagBits |= value ? 8388608 : 0;
    }

    internal bool IsExtFlag24()
    {
        return (extendedFlagBits & 16777216) != 0;
    }

    internal void SetExtFlag24(bool value)
    {
        extendedFlagBits &= -16777217;
        extendedFlagBits |= value ? 16777216 : 0;
    }

    /// <summary>
    /// Maps source bits to ext flags: bits 0 to 4 go to ext flags 6, 1, 2, 3 and 4; bit 7 to 10;
    /// bits 9 to 12 to 12 through 15; bit 14 to 11; and bit 15 to 16. Source bits 6, 8 and 13 are
    /// not read, and ext flags 7 to 9 and 17 to 24 keep their values.
    /// </summary>
    internal void SetFlagsFromBits(int bits)
    {
        SetExtFlag6((bits & 1) != 0);
        SetExtFlag1((bits & 2) != 0);
        SetExtFlag2((bits & 4) != 0);
        SetExtFlag3((bits & 8) != 0);
        SetExtFlag4((bits & 16) != 0);
        // Inverted: ext flag 5 is set when source bit 5 (32) is clear. So bits = 0 turns every
        // flag mapped here off except ext flag 5.
        SetExtFlag5((bits & 32) == 0);
        SetExtFlag10((bits & 128) != 0);
        SetExtFlag12((bits & 512) != 0);
        SetExtFlag13((bits & 1024) != 0);
        SetExtFlag14((bits & 2048) != 0);
        SetExtFlag15((bits & 4096) != 0);
        SetExtFlag11((bits & 16384) != 0);
        SetExtFlag16((bits & 32768) != 0);
    }

    /// <summary>
    /// Reads only source bits 5, 6 and 7 (32, 64, 128) into ext flags 7, 8 and 9; every other flag
    /// keeps its value.
    /// </summary>
    internal void SetExtraFlagsFromBits(int bits)
    {
        SetExtFlag7((bits & 32) != 0);
        SetExtFlag8((bits & 64) != 0);
        SetExtFlag9((bits & 128) != 0);
    }
}
