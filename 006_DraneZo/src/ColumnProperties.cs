/*
 * Gathers section column settings from SPRM records and exposes them as descriptor lists and as
 * RTF container items. ApplyProperty must see the column-count record before per-column width or
 * spacing records, because those are stored only into the array that the count record allocates.
 * BuildEntries and BuildLinkEntries report the current values, and WriteColumns emits the count,
 * plus spacing, once a count is known.
 */
using System;
using System.Collections.Generic;

internal sealed class ColumnProperties : IResources
{
    private BoolFlagValue _flag;

    private ScoreValue _spacing;

    private CounterValue2 _columnCount;

    private ItemSource3[] _columns;

    private BoolFlagValue _defaultFlag = new BoolFlagValue(0);

    public ColumnProperties()
    {
    }

    /// <summary>
    /// Returns true when the operation code is one of the four column records handled here and
    /// false otherwise; a handled record whose column index is out of range still returns true and
    /// changes nothing.
    /// </summary>
    internal bool ApplyProperty(SprmEntry entry)
    {
        bool result = true;
        SprmOperation operation = (SprmOperation)entry.GetSprm().GetCode();
        switch (operation)
        {
        case SprmOperation.sprmSCcolumns:
            // The stored value is one less than the column count, so a stored 1 yields two
            // columns. Allocating here replaces any earlier column array along with its widths and
            // spacings.
            _columnCount = new CounterValue2(BitConverter.ToInt16(entry.ToBytes(), 0) + 1);
            _columns = new ItemSource3[_columnCount.GetValue()];
            for (int i = 0; i < _columns.Length; i++)
            {
                _columns[i] = new ItemSource3();
            }
            break;
        case SprmOperation.sprmSDxaColumns:
            _spacing = new ScoreValue((uint)BitConverter.ToUInt16(entry.ToBytes(), 0));
            break;
        case SprmOperation.sprmSDxaColWidth:
            // Byte 0 is the column index and bytes 1 and 2 hold the value; a record arriving
            // before the count, or naming an index past the array, is dropped.
            if (HasColumn(entry.ToBytes()[0]))
            {
                _columns[entry.ToBytes()[0]].SetPrimaryHandle(new ScoreValue((uint)BitConverter.ToUInt16(entry.ToBytes(), 1)));
            }
            break;
        case SprmOperation.sprmSDxaColSpacing:
            if (HasColumn(entry.ToBytes()[0]))
            {
                _columns[entry.ToBytes()[0]].SetSecondaryHandle(new ScoreValue((uint)BitConverter.ToUInt16(entry.ToBytes(), 1)));
            }
            break;
        default:
            result = false;
            break;
        }
        return result;
    }

    private bool HasColumn(int index)
    {
        return _columns != null && index >= 0 && index < _columns.Length;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> list = new List<ItemDescriptor2>();
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719107), _flag));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719199), _spacing));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719122), _columnCount));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719140), _defaultFlag));
        return list.ToArray();
    }

    /// <summary>
    /// Yields one link entry per allocated column, and an empty array before any column-count
    /// record has been applied.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> list = new List<ItemDescriptor4>();
        ItemSource3[] array = _columns;
        if (array != null)
        {
            foreach (ItemSource3 column in array)
            {
                list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719166), column));
            }
        }
        return list.ToArray();
    }

    internal void WriteColumns(RtfContainer container, StyleCatalog2 styles)
    {
        if (_columnCount != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580719152), _columnCount));
            // Spacing is written only alongside the count, and only when a spacing record was read.
            if (_spacing != null)
            {
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580719325), NumberText.FormatFloatTagged(_spacing.GetScaledValue())));
            }
        }
    }
}
