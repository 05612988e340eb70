/*
 * Holds the settings of one pivot field: a subtotal bitmask, names and captions, a number format,
 * show-item values, and two packed flag words, grbit1 and grbit2, which many bool properties read
 * and write one bit at a time. The constructor seeds default flags, InitXlsOption swaps in a
 * second default set, and SetSxVdExOption and SetSxVdExOption2 then overwrite single flags from
 * option words. The sort-by state lives in an optional PivotArea, _AutoSortScopeRule, whose
 * filters SortFieldIndex and GetItemSortedBy read and edit. The owning PivotField gives these
 * members access to the pivot table and its base fields.
 */
namespace Aspose.Cells.Pivot
{
    internal class SxVD
    {
        /// <summary>
        /// Bitmask of subtotal kinds, read by CSub; the constructor sets it to 0x1.
        /// </summary>
        internal ushort _subtotalType;
        internal string _name;

        /// <summary>
        /// PivotField
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal PivotField _u_pivotField;


        internal short _number;
        internal string m_numberFormat;
        internal string _SubName;

        internal string _MemberPropertyCaption;

        /// <summary>
        /// Optional pivot area whose filters hold the sort-by data; null means no sort field, and
        /// SortFieldIndex then reads -1.
        /// </summary>
        internal PivotArea _AutoSortScopeRule;

        /// <summary>
        /// Defaults to 10 in the constructor; Copy carries it over from the source record.
        /// </summary>
        internal int _showItemSize;
        //Show
        internal short _showFieldIndex;

        /// <summary>
        /// Packed flags behind IsAllDrilled through IsIgnorable, bits 0x1 to 0x200.
        /// </summary>
        internal int grbit1;
        /// <summary>
        /// Packed flags behind EnableDragToRow through IsItemsDrilledByDefault, bits 0x1 to
        /// 0x1000000; bit 0x40000 is read inverted by IncludeNewItemsInFilter, and no property here
        /// uses bit 0x400.
        /// </summary>
        internal int grbit2;
      
        /// <summary>
        /// Default flags, traced through the properties: grbit1 0x10 sets only IsCompact. grbit2
        /// 0x4A15F sets the five drag bits (0x1F), IsOutline (0x40), ShowSubtotalAtTop (0x100),
        /// IsAscendSort (0x2000) and IsAscendShow (0x8000); its bit 0x40000 makes
        /// IncludeNewItemsInFilter read false, and ShowAllItems (0x20) is left clear.
        /// </summary>
        internal SxVD(PivotField pivotField)
        {
            _u_pivotField = pivotField;
            _subtotalType = 0x1;
            _showItemSize = 10;
            _showFieldIndex = -1;

            grbit1 = 0x10;
            grbit2 = 0x4A15F;
        }

        /// <summary>
        /// Replaces both flag words, so any flag set earlier is lost. grbit1 0 clears IsCompact.
        /// grbit2 0xA01F keeps the five drag bits, IsAscendSort and IsAscendShow, and clears
        /// IsOutline and ShowSubtotalAtTop. Bit 0x40000 is clear, so IncludeNewItemsInFilter reads
        /// true.
        /// </summary>
        internal void InitXlsOption()
        {
            grbit1 = 0;
            grbit2 = 0xA01F;
        }

        /// <summary>
        /// Copies the source's values field by field but keeps this record's owner. The sort area
        /// is rebuilt as a new PivotArea on this field's pivot table rather than shared, so later
        /// edits to one record's filters do not reach the other.
        /// </summary>
        internal void Copy(SxVD record, CopyOptions options)
        {
            _name = record._name;
            _subtotalType = record._subtotalType;
            grbit1 = record.grbit1;
            grbit2 = record.grbit2;
            _MemberPropertyCaption = record._MemberPropertyCaption;
            _SubName = record._SubName;
            _number = record._number;
            m_numberFormat = record.m_numberFormat;
            _showItemSize = record._showItemSize;
            var dataFields = _u_pivotField._u_pivotFields._u_pivotTable.DataFields;
            _showFieldIndex = record._showFieldIndex;
            // If the source has no sort area, this record's current _AutoSortScopeRule is left as
            // it is.
            if (record._AutoSortScopeRule != null)
            {
                _AutoSortScopeRule = new PivotArea(_u_pivotField.PivotTable);
                _AutoSortScopeRule.Copy(record._AutoSortScopeRule, options);
            }
        }

        /// <summary>
        /// Counts the subtotal kinds set in the low 16 bits of _subtotalType. 0x1 gives 1 and 0x0
        /// gives 0 directly; any other mask is counted bit by bit, e.g. 0x0006 has bits 1 and 2 set
        /// and gives 2.
        /// </summary>
        internal short CSub
        {
            get
            {
                if (_subtotalType == 0x1)
                {
                    return 1;
                }

                if (_subtotalType == 0x0)
                {
                    return 0;
                }
                int count = 0;
                for (int i = 0; i < 0x10; i++)
                {
                    count += _subtotalType >> i & 1;
                }
                return (short)count;
            }
        }

        internal string NumberFormat
        {
            set
            {
                m_numberFormat = value;
            }
            get
            {
                return m_numberFormat;
            }
        }

        /// <summary>
        /// Builds pairs of (base field index, item) from the sort area's filters. With isItem true
        /// the item is the filter's first item index; otherwise it is the _dataIndex of that item
        /// in the base field's PivotItems. It returns null when there is no area, no filters, or
        /// just one filter.
        /// </summary>
        internal int[] GetItemSortedBy(bool isItem)
        {
            if (_AutoSortScopeRule == null || _AutoSortScopeRule._filters.Count == 0)
                return null;
            var filters = _AutoSortScopeRule._filters;
            int count = filters.Count;
            int[] sortedBy = null;
          
            // With two or more filters, those without items and the 65534 filter, which
            // SortFieldIndex reads, are skipped. Example: filters [65534 {7}, field 3 {5}] with
            // isItem true give [3, 5]. If every filter is skipped, the result is an empty array
            // rather than null.
            if (count > 1)
            {
                // Room for one pair per filter, then trimmed to the pairs actually written.
                sortedBy = new int[count * 2];
                int index = 0;
                for (int i = 0; i < count; i++)
                {
                    var filter = filters[i];
                    if (filter.ItemIndexes == null || filter.ItemIndexes.Count == 0)
                        continue;
                    if (filter.BaseFieldIndex == 65534)
                        continue;
                    sortedBy[index++] = filter.BaseFieldIndex;
                  
                    // The base field is looked up only for the non-item case, where the item index
                    // is mapped to that field's pivot item's _dataIndex.
                    var field = _u_pivotField.PivotTable.BaseFields[(int)filter.BaseFieldIndex];
                    if (isItem)
                        sortedBy[index++] = filter.ItemIndexes[0];
                    else
                        sortedBy[index++] = field.PivotItems[filter.ItemIndexes[0]]._dataIndex;

                }
                // Trims the array to the entries written, so its length is always even.
                System.Array.Resize(ref sortedBy, index);
                return sortedBy;
            }
            return null;
        }
        /// <summary>
        /// Reads the first item of the first filter that has items and BaseFieldIndex 65534, or -1
        /// if none exists. Setting -1 drops the whole sort area, including any other filters in it.
        /// </summary>
        internal int SortFieldIndex
        {
            get
            {
                if (_AutoSortScopeRule == null)
                    return -1;
                var filters = _AutoSortScopeRule._filters;
                int count = filters.Count;
                for (int i = 0; i < count; i++)
                {
                    var filter = filters[i];
                    if (filter.ItemIndexes == null || filter.ItemIndexes.Count == 0)
                        continue;
                    if (filter.BaseFieldIndex == 65534)
                    {
                        return filter.ItemIndexes[0];
                    }
                }
                return -1;
            }
            set
            {
                if (value == -1)
                    _AutoSortScopeRule = null;
                else
                {
                    // A new sort area gets OnlyData false before the filter is added.
                    if (_AutoSortScopeRule == null)
                    {
                        _AutoSortScopeRule = new PivotArea(_u_pivotField.PivotTable);
                        _AutoSortScopeRule.OnlyData = false;
                    }
                    var filters = _AutoSortScopeRule._filters;
                    int count = filters.Count;
                    // Updates the existing 65534 filter in place, so repeated sets never add a
                    // second one.
                    for (int i = 0; i < count; i++)
                    {
                        var filter = filters[i];
                        if (filter.ItemIndexes == null || filter.ItemIndexes.Count == 0)
                            continue;
                        if (filter.BaseFieldIndex == 65534)
                        {
                            filter.ItemIndexes[0] = value;
                            return;
                        }
                    }
                   
                    // No such filter exists yet, so one is appended with the same shape that
                    // CreateFilter builds.
                    var f = new PivotAreaFilter();
                    f.BaseFieldIndex = 65534;
                    f.AxisType = PivotFieldType.Data;
                    f.Selected = false;
                    f.ItemIndexes.Add(value);
                    _AutoSortScopeRule._filters.Add(f);
                }
            }
        }

        /// <summary>
        /// Builds a sort-by filter: BaseFieldIndex 65534, data axis, not selected, holding
        /// fieldSortedBy as its only item index. This is the filter shape that SortFieldIndex looks
        /// for.
        /// </summary>
        internal static PivotAreaFilter CreateFilter(int fieldSortedBy)
        {
            PivotAreaFilter item = new PivotAreaFilter();
            item.BaseFieldIndex = 65534;
            item.AxisType = PivotFieldType.Data;
            item.Selected = false;
            item.ItemIndexes.Add(fieldSortedBy);
            return item;
        }

        /// <summary>
        /// Returns _showFieldIndex, which the constructor sets to -1.
        /// </summary>
        internal short SxdiShow
        {
            get
            {
                return _showFieldIndex;
            }
        }

        /// <summary>
        /// Each flag property clears its own bit first and then ORs it back when the value is true,
        /// so all other bits in the word stay unchanged.
        /// </summary>
        internal bool IsAllDrilled
        {
            set
            {
                grbit1 &= ~0x0001;
                grbit1 |= value ? 0x0001 : 0;
            }
            get
            {
                return (grbit1 & 0x0001) != 0;
            }
        }
        internal bool HideDropDownButton
        {
            set
            {
                grbit1 &= ~0x0002;
                grbit1 |= value ? 0x0002 : 0;
            }
            get
            {
                return (grbit1 & 0x0002) != 0;
            }
        }

        internal bool IsHidden
        {
            set
            {
                grbit1 &= ~0x0004;
                grbit1 |= value ? 0x0004 : 0;
            }
            get
            {
                return (grbit1 & 0x0004) != 0;
            }
        }

        internal bool ContainsMemPropCaption
        {
            set
            {
                grbit1 &= ~0x0008;
                grbit1 |= value ? 0x0008 : 0;
            }
            get
            {
                return (grbit1 & 0x0008) != 0;
            }
        }

        internal bool IsCompact
        {
            set
            {
                grbit1 &= ~0x0010;
                grbit1 |= value ? 0x0010 : 0;
            }
            get
            {
                return (grbit1 & 0x0010) != 0;
            }
        }

        internal bool ContainsDisplayName
        {
            set
            {
                grbit1 &= ~0x0020;
                grbit1 |= value ? 0x0020 : 0;
            }
            get
            {
                return (grbit1 & 0x0020) != 0;
            }
        }

        internal bool ContainsSubName
        {
            set
            {
                grbit1 &= ~0x0040;
                grbit1 |= value ? 0x0040 : 0;
            }
            get
            {
                return (grbit1 & 0x0040) != 0;
            }
        }
        internal bool IsDataSourceSort
        {
            set
            {
                grbit1 &= ~0x0080;
                grbit1 |= value ? 0x0080 : 0;
            }
            get
            {
                return (grbit1 & 0x0080) != 0;
            }
        }
        internal bool IsRepeatItemLabels
        {
            set
            {
                grbit1 &= ~0x0100;
                grbit1 |= value ? 0x0100 : 0;
            }
            get
            {
                return (grbit1 & 0x0100) != 0;
            }
        }

        internal bool IsIgnorable
        {
            set
            {
                grbit1 &= ~0x0200;
                grbit1 |= value ? 0x0200 : 0;
            }
            get
            {
                return (grbit1 & 0x0200) != 0;
            }
        }

        internal bool EnableDragToRow
        {
            set
            {
                grbit2 &= ~0x000001;
                grbit2 |= value ? 0x000001 : 0;
            }
            get
            {
                return (grbit2 & 0x000001) != 0x0000;
            }
        }

       

        internal bool EnableDragToColumn
        {
            set
            {
                grbit2 &= ~0x000002;
                grbit2 |= value ? 0x000002 : 0;
            }
            get
            {
                return (grbit2 & 0x000002) != 0x0000;
            }
        }

     
        internal bool EnableDragToPage
        {
            set
            {
                grbit2 &= ~0x000004;
                grbit2 |= value ? 0x000004 : 0;
            }
            get
            {
                return (grbit2 & 0x000004) != 0x0000;
            }
        }

        internal bool EnableDragToHide
        {
            set
            {
                grbit2 &= ~0x000008;
                grbit2 |= value ? 0x000008 : 0;
            }
            get
            {
                return (grbit2 & 0x000008) != 0x0000;
            }
        }

        internal bool EnableDragToData
        {
            set
            {
                grbit2 &= ~0x000010;
                grbit2 |= value ? 0x000010 : 0;
            }
            get
            {
                return (grbit2 & 0x000010) != 0x0000;
            }
        }

      

        internal bool ShowAllItems
        {
            set
            {
                grbit2 &= ~0x000020;
                grbit2 |= value ? 0x000020 : 0;
            }
            get
            {
                return (grbit2 & 0x000020) != 0;
            }
        }

        internal bool IsOutline
        {
            set
            {
                grbit2 &= ~0x000040;
                grbit2 |= value ? 0x000040 : 0;
            }
            get
            {
                return (grbit2 & 0x000040) != 0;
            }
        }

        internal bool InsertBlankRow
        {
            set
            {
                grbit2 &= ~0x000080;
                grbit2 |= value ? 0x000080 : 0;
            }
            get
            {
                return (grbit2 & 0x000080) != 0;
            }
        }

        internal bool ShowSubtotalAtTop
        {
            set
            {
                grbit2 &= ~0x000100;
                grbit2 |= value ? 0x000100 : 0;
            }
            get
            {
                return (grbit2 & 0x000100) != 0;
            }
        }

        internal bool IsServerBased
        {
            set
            {
                grbit2 &= ~0x000200;
                grbit2 |= value ? 0x000200 : 0;
            }
            get
            {
                return (grbit2 & 0x000200) != 0;
            }
        }

        internal bool InsertPageBreaksBetweenItems
        {
            set
            {
                grbit2 &= ~0x000800;
                grbit2 |= value ? 0x000800 : 0;
            }
            get
            {
                return (grbit2 & 0x000800) != 0;
            }
        }

        internal bool IsAutoSort
        {
            set
            {
                grbit2 &= ~0x001000;
                grbit2 |= value ? 0x001000 : 0;
            }
            get
            {
                return (grbit2 & 0x001000) != 0;
            }
        }

        internal bool IsAscendSort
        {
            set
            {
                grbit2 &= ~0x002000;
                grbit2 |= value ? 0x002000 : 0;
            }
            get
            {
                return (grbit2 & 0x002000) != 0;
            }
        }

        internal bool IsAutoShow
        {
            set
            {
                grbit2 &= ~0x004000;
                grbit2 |= value ? 0x004000 : 0;
            }
            get
            {
                return (grbit2 & 0x004000) != 0;
            }
        }

        internal bool IsAscendShow
        {
            set
            {
                grbit2 &= ~0x008000;
                grbit2 |= value ? 0x008000 : 0;
            }
            get
            {
                return (grbit2 & 0x008000) != 0;
            }
        }

        internal bool HideNewItems
        {
            set
            {
                grbit2 &= ~0x010000;
                grbit2 |= value ? 0x010000 : 0;
            }
            get
            {
                return (grbit2 & 0x010000) != 0;
            }
        }

        internal bool HasValueFilters
        {
            set
            {
                grbit2 &= ~0x020000;
                grbit2 |= value ? 0x020000 : 0;
            }
            get
            {
                return (grbit2 & 0x020000) != 0;
            }
        }

        /// <summary>
        /// Inverted: a set bit 0x40000 means false. Setting true clears the bit, and setting false
        /// sets it.
        /// </summary>
        internal bool IncludeNewItemsInFilter
        {
            set
            {
                grbit2 &= ~0x040000;
                grbit2 |= value ? 0 : 0x040000;
            }
            get
            {
                return (grbit2 & 0x040000) == 0;
            }
        }

        internal bool EnableMultiplePageItems
        {
            set
            {
                grbit2 &= ~0x080000;
                grbit2 |= value ? 0x080000 : 0;
            }
            get
            {
                return (grbit2 & 0x080000) != 0;
            }
        }

        internal bool NonAutoSortDefault
        {
            set
            {
                grbit2 &= ~0x100000;
                grbit2 |= value ? 0x100000 : 0;
            }
            get
            {
                return (grbit2 & 0x100000) != 0;
            }
        }

        internal bool DisplayMemPropInReport
        {
            set
            {
                grbit2 &= ~0x200000;
                grbit2 |= value ? 0x200000 : 0;
            }
            get
            {
                return (grbit2 & 0x200000) != 0;
            }
        }

        internal bool DisplayMemPropInTip
        {
            set
            {
                grbit2 &= ~0x400000;
                grbit2 |= value ? 0x400000 : 0;
            }
            get
            {
                return (grbit2 & 0x400000) != 0;
            }
        }

        internal bool DisplayMemPropInCaption
        {
            set
            {
                grbit2 &= ~0x800000;
                grbit2 |= value ? 0x800000 : 0;
            }
            get
            {
                return (grbit2 & 0x800000) != 0;
            }
        }

        internal bool IsItemsDrilledByDefault
        {
            set
            {
                grbit2 &= ~0x1000000;
                grbit2 |= value ? 0x1000000 : 0;
            }
            get
            {
                return (grbit2 & 0x1000000) != 0;
            }
        }


        /// <summary>
        /// Copies an option word onto grbit2 flags. The bit positions differ from grbit2's, e.g.
        /// option bit 0x1 sets ShowAllItems (grbit2 0x20), and each of the thirteen properties
        /// named here is overwritten either way. Bits 0x40, 0x100 and 0x2000 of option are ignored.
        /// </summary>
        internal void SetSxVdExOption(int option)
        {
            ShowAllItems = (option & 1)!=0;
            EnableDragToRow = (option & 2) != 0;
            EnableDragToColumn = (option & 4) != 0;
            EnableDragToPage = (option & 8) != 0;
            EnableDragToHide = (option & 0x10) != 0;
            // Inverted: EnableDragToData is true when option bit 0x20 is clear, so option 0 turns
            // off every flag here except this one.
            EnableDragToData = (option & 0x20) == 0;
            IsServerBased = (option & 0x80) != 0;
            IsAutoSort = (option & 512) != 0;
            IsAscendSort = (option & 0x0400) != 0;
            IsAutoShow = (option & 2048) != 0;
            IsAscendShow = (option & 4096)!=0;
            InsertPageBreaksBetweenItems = (option & 16384)!=0;
            HideNewItems = (option & 32768)!=0;

        }
        /// <summary>
        /// Sets IsOutline, InsertBlankRow and ShowSubtotalAtTop from bits 0x20, 0x40 and 0x80 of
        /// option2, e.g. 0xA0 gives outline and subtotal at top without a blank row. All other bits
        /// are ignored, and other flags keep their values.
        /// </summary>
        internal void SetSxVdExOption2(int option2)
        {
            IsOutline = (option2 & 0x20) != 0;
            InsertBlankRow = (option2 & 0x40) != 0;
            ShowSubtotalAtTop = (option2 & 0x80) != 0;
        }
    }
}
