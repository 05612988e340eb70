/*
 * Converts an auto-filter column between the FilterColumn model and a compact form: an option bit
 * mask plus up to two operator and criteria pairs. The constructor taking a FilterColumn packs a
 * top-10, value-list or custom filter into these fields. ToFilterColumn reads them back, checking
 * the top-10 bit first, then a null first criteria for blank matching, then one or two conditions.
 * The simple bits, set for string values, decide whether conditions come back as value filters or
 * as a custom filter.
 */
namespace Aspose.Cells
{
    internal class FilterColumn2003
    {
        internal int FieldIndex;
        /// <summary>
        /// Bit mask: 0x0001 set means Or (clear means And); 0x0004 and 0x0008 mark the first and
        /// second criteria as simple values; 0x0010 marks top-10; 0x0020 means top rather than
        /// bottom; 0x0040 means percent; bits 7 to 15 hold the item count.
        /// </summary>
        internal ushort Option;
        internal object Criteria2;
        internal object Criteria1;
        internal FilterOperatorType FilterOperatorType1 = FilterOperatorType.None;
        internal FilterOperatorType FilterOperatorType2 = FilterOperatorType.None;


        internal FilterColumn2003(int fieldIndex)
        {
            this.FieldIndex = fieldIndex;
        }

        /// <summary>
        /// Example: Option 0x0530 gives isTop true, isPercent false, and items (0x0530 &amp;
        /// 0xFF80) &gt;&gt; 7 = 0x0500 &gt;&gt; 7 = 10; the count ranges from 0 to 511.
        /// </summary>
        internal void GetTop10Option(out bool isTop, out bool isPercent, out int items)
        {
            isTop = (this.Option & (ushort)0x0020) != 0;
            isPercent = (this.Option & (ushort)0x0040) != 0;
            items = (this.Option & (ushort)0xff80) >> 7;
        }

        internal bool IsAnd
        {
            get { return (this.Option & (ushort)0x0001) == 0; }
        }

        internal bool IsSimple1
        {
            get { return (this.Option & (ushort)0x0004) != 0; }
        }

        internal bool IsSimple2
        {
            get { return (this.Option & (ushort)0x0008) != 0; }
        }

        internal FilterColumn ToFilterColumn(FilterColumnCollection columns)
        {
            FilterColumn filterColumn = new FilterColumn(columns, this.FieldIndex);

            // Top-10 is checked first, so the operators, simple bits and And bit are not
            // consulted; Criteria1 is copied onto the filter unchanged.
            if (this.IsTop10)
            {
                bool isTop, isPercent;
                int items;
                this.GetTop10Option(out isTop, out isPercent, out items);
                Top10Filter top10Filter = new Top10Filter(filterColumn, isTop, isPercent, items);
                filterColumn.FilterType = FilterType.Top10;
                filterColumn.Filter = top10Filter;
                top10Filter.m_Criteria = this.Criteria1;
                return filterColumn;
            }

            // A null first criteria means a blank test: Equal selects blanks, NotEqual selects
            // non-blanks, and any other operator leaves the column unfiltered.
            if (this.Criteria1 == null)
            {
                switch (this.FilterOperatorType1)
                {
                    case FilterOperatorType.Equal:
                        filterColumn.MatchBlanks();
                        break;
                    case FilterOperatorType.NotEqual:
                        filterColumn.MatchNonBlanks();
                        break;
                }

                return filterColumn;
            }

            if (this.FilterOperatorType2 == FilterOperatorType.None)
            {
                // With one condition, a simple value becomes a value filter through its string
                // form; anything else becomes a custom filter with no second condition.
                if (this.IsSimple1)
                {
                    filterColumn.AddFilter(this.Criteria1.ToString());
                }
                else
                {
                    filterColumn.Custom(this.FilterOperatorType1, this.Criteria1, false, FilterOperatorType.None, null);
                }
            }
            else
            {

                // Value filters are used only when both conditions are simple; otherwise both go
                // into one custom filter joined by And or Or from bit 0x0001.
                if (this.IsSimple1 && this.IsSimple2)
                {
                    filterColumn.AddFilter(this.Criteria1.ToString());
                    if (this.Criteria2 != null) filterColumn.AddFilter(this.Criteria2.ToString());
                }
                else
                {
                    filterColumn.Custom(this.FilterOperatorType1, this.Criteria1, this.IsAnd, this.FilterOperatorType2, this.Criteria2);
                }
            }

            return filterColumn;
        }

        /// <summary>
        /// Filter types other than these three leave Option at 0, both operators None and both
        /// criteria null, which ToFilterColumn reads back as an unfiltered column.
        /// </summary>
        internal FilterColumn2003(FilterColumn filterColumn)
        {
            this.FieldIndex = filterColumn.FieldIndex;

            switch (filterColumn.FilterType)
            {
                case FilterType.Top10:
                    Top10Filter top10Filter = (Top10Filter)filterColumn.Filter;

                    // Assignment starts the mask fresh with the top-10 bit; top filters use
                    // GreaterOrEqual and bottom filters use LessOrEqual.
                    this.Option = 0x0010;


                    if (top10Filter.IsTop)
                    {
                        this.Option |= 0x0020;
                        this.FilterOperatorType1 = FilterOperatorType.GreaterOrEqual;
                    }
                    else
                    {
                        this.FilterOperatorType1 = FilterOperatorType.LessOrEqual;
                    }


                    if (top10Filter.IsPercent)
                    {
                        this.Option |= 0x0040;
                    }

                    // The ushort cast drops bits past 15, so counts above 511 lose their high
                    // bits; for example, 10 << 7 = 0x0500.
                    this.Option |= (ushort)(top10Filter.Items << 7);

                    this.Criteria1 = top10Filter.Criteria;

                    break;
                case FilterType.MultipleFilters:
                    MultipleFilterCollection multipleFilterCollection = (MultipleFilterCollection)filterColumn.Filter;
                    // Matching blanks stores Equal with a null Criteria1, which ToFilterColumn
                    // turns back into MatchBlanks; the list's other values are not written.
                    if (multipleFilterCollection.MatchBlank)
                    {
                        this.FilterOperatorType1 = FilterOperatorType.Equal;
                    }
                    else
                    {

                        if (multipleFilterCollection.Count > 0)
                        {
                            object o = multipleFilterCollection[0];

                            // A date group is reduced to GreaterOrEqual its minimum, stored as a
                            // serial number under the workbook's 1904 date setting.
                            DateTimeGroupItem dateTimeGroupItem = o as DateTimeGroupItem;

                            if (dateTimeGroupItem != null)
                            {
                                this.FilterOperatorType1 = FilterOperatorType.GreaterOrEqual;
                                this.Criteria1 = CellsHelper.GetDoubleFromDateTime(dateTimeGroupItem.MinValue, filterColumn.FilterColumns.AutoFilter.Sheet.Sheets.Workbook.Settings.Date1904);
                            }
                            else
                            {
                                this.FilterOperatorType1 = FilterOperatorType.Equal;
                                this.Criteria1 = o;

                                // Only string values get the simple bit, so any other value comes
                                // back as a custom Equal filter.
                                if (o is string)
                                    this.Option |= 0x0004;
                            }
                        }

                        // Only the first two entries are stored; a second one sets bit 0x0001, so
                        // IsAnd reads false.
                        if (multipleFilterCollection.Count > 1)
                        {

                            this.Option |= 0x0001;
                            object o = multipleFilterCollection[1];


                            DateTimeGroupItem dateTimeGroupItem = o as DateTimeGroupItem;
                            if (dateTimeGroupItem != null)
                            {
                                this.FilterOperatorType2 = FilterOperatorType.GreaterOrEqual;
                                this.Criteria2 = CellsHelper.GetDoubleFromDateTime(dateTimeGroupItem.MinValue, filterColumn.FilterColumns.AutoFilter.Sheet.Sheets.Workbook.Settings.Date1904);
                            }
                            else
                            {
                                this.FilterOperatorType2 = FilterOperatorType.Equal;
                                this.Criteria2 = o;

                                if (o is string)
                                    this.Option |= 0x0008;
                            }
                        }
                    }
                    break;
                case FilterType.CustomFilters:

                    CustomFilterCollection customFilterCollection = (CustomFilterCollection)filterColumn.Filter;

                    // The And flag is stored inverted: bit 0x0001 set means Or.
                    if (!customFilterCollection.And)
                    {
                        this.Option |= 0x0001;
                    }

                    if (customFilterCollection.Count > 0)
                    {
                        CustomFilter cFilter1 = customFilterCollection[0];
                        this.FilterOperatorType1 = cFilter1.InnerFilterOperatorType;
                        this.Criteria1 = cFilter1.InnerCriteria;
                    }

                    if (customFilterCollection.Count > 1)
                    {
                        CustomFilter cFilter2 = customFilterCollection[1];
                        this.FilterOperatorType2 = cFilter2.InnerFilterOperatorType;
                        this.Criteria2 = cFilter2.InnerCriteria;
                    }

                    break;
            }
        }

        internal bool IsTop10
        {
            get { return (this.Option & (ushort)0x0010) != 0; }
        }
    }
}
