/*
 * Packs a FilterColumn into a compact form of at most two operator/value conditions plus a ushort
 * of bit flags, and rebuilds a FilterColumn from that form. The constructor that takes a
 * FilterColumn encodes top-10, multiple-value and custom filters. ToFilterColumn reads the flags
 * to choose the filter type again. Only the first two values or conditions of a column are kept.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Utility;
using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal sealed class FilterColumnState
{
	internal int ColumnIndex;

	/// <summary>
	/// Bit layout: 1 joins the two conditions by or, 4 and 8 mark a string first or second value,
	/// 16 marks top-10, 32 top rather than bottom, 64 percent, and bits 7 and up hold the item
	/// count.
	/// </summary>
	internal ushort Flags;

	internal object SecondValue;

	internal object FirstValue;

	internal FilterOperatorType FirstOperator = FilterOperatorType.None;

	internal FilterOperatorType SecondOperator = FilterOperatorType.None;

	internal FilterColumnState(int col)
	{
		this.ColumnIndex = col;
	}

	internal FilterColumnState(FilterColumn filterColumn)
	{
		this.ColumnIndex = filterColumn.FieldIndex;
		// Dynamic and icon filters keep only the column index, as does any type not listed.
		switch (filterColumn.FilterType)
		{
		case FilterType.DynamicFilter:
		case FilterType.IconFilter:
			break;
		case FilterType.Top10:
		{
			Top10Filter top10Filter = filterColumn.Top10Filter;
			// Example: top 10 percent gives 16 | 32 | 64 | (10 << 7) = 1392. The count gets nine
			// bits, so values above 511 lose high bits in the ushort cast.
			this.Flags = 16;
			if (top10Filter.IsTop)
			{
				this.Flags |= 32;
				this.FirstOperator = FilterOperatorType.GreaterOrEqual;
			}
			else
			{
				this.FirstOperator = FilterOperatorType.LessOrEqual;
			}
			if (top10Filter.IsPercent)
			{
				this.Flags |= 64;
			}
			this.Flags |= (ushort)(top10Filter.Items << 7);
			this.FirstValue = top10Filter.cijk;
			break;
		}
		case FilterType.MultipleFilters:
		{
			FilterValueCollection filterValues = filterColumn.FilterValues;
			// A blank match is stored as Equal with a null FirstValue, which ToFilterColumn maps
			// back by setting FilterValues.cfdg.
			if (filterValues.MatchBlank)
			{
				this.FirstOperator = FilterOperatorType.Equal;
			}
			else
			{
				if (filterValues.Count > 0)
				{
					FilterValue filterValue = filterValues[0];
					DateTimeGroupItem dateTimeGroupItem = filterValue.cfdd as DateTimeGroupItem;
					if (dateTimeGroupItem == null)
					{
						this.FirstOperator = FilterOperatorType.Equal;
						this.FirstValue = filterValue.cfdd;
						if (filterValue.cfdd is string)
						{
							this.Flags |= 4;
						}
					}
					else
					{
						// A date group is stored as the serial number of its MinValue, using the
						// workbook's Date1904 setting, under GreaterOrEqual.
						this.FirstOperator = FilterOperatorType.GreaterOrEqual;
						this.FirstValue = CellsHelper.GetDoubleFromDateTime(dateTimeGroupItem.MinValue, filterColumn.cfcy().cfdb().cbgx().cixw.cjet().Settings.Date1904);
					}
				}
				if (filterValues.Count > 1)
				{
					// A second value sets bit 1, so the pair reads as an or of two conditions.
					this.Flags |= 1;
					FilterValue filterValue2 = filterValues[1];
					DateTimeGroupItem dateTimeGroupItem2 = filterValue2.cfdd as DateTimeGroupItem;
					if (dateTimeGroupItem2 != null)
					{
						this.SecondOperator = FilterOperatorType.GreaterOrEqual;
						this.SecondValue = CellsHelper.GetDoubleFromDateTime(dateTimeGroupItem2.MinValue, filterColumn.cfcy().cfdb().cbgx().cixw.cjet().Settings.Date1904);
					}
					else
					{
						this.SecondOperator = FilterOperatorType.Equal;
						this.SecondValue = filterValue2.cfdd;
						if (filterValue2.cfdd is string)
						{
							this.Flags |= 8;
						}
					}
				}
			}
			break;
		}
		case FilterType.CustomFilters:
		{
			CustomFilterCollection filters = filterColumn.CustomFilters;
			if (!filters.And)
			{
				this.Flags |= 1;
			}
			if (filters.Count > 0)
			{
				CustomFilter firstFilter = filters[0];
				this.FirstOperator = firstFilter.cdaw();
				this.FirstValue = firstFilter.cdax();
				if (this.FirstValue == null)
				{
					// A null custom value is replaced with a fixed StringTable string, so
					// ToFilterColumn does not take its null-value branch for it.
					FirstValue = StringTable.xjd(-301352415);
				}
			}
			if (filters.Count > 1)
			{
				CustomFilter customFilter = filters[1];
				this.SecondOperator = customFilter.cdaw();
				this.SecondValue = customFilter.cdax();
			}
			break;
		}
		default:
			return;
		}
	}

	internal void GetTop10Options(out bool top, out bool percent, out int items)
	{
		top = ((this.Flags & 32) > 0);
		percent = ((this.Flags & 64) > 0);
		// Mask 65408 keeps bits 7 to 15; for 1392 it yields 1280, which shifts down to 10.
		items = ((int)(this.Flags & 65408) >> 7);
	}

	internal bool IsAndOperator()
	{
		return (this.Flags & 1) == 0;
	}

	internal bool HasStringFirstValue()
	{
		return (this.Flags & 4) > 0;
	}

	internal bool HasStringSecondValue()
	{
		return (this.Flags & 8) > 0;
	}

	internal FilterColumn ToFilterColumn(FilterColumnCollection c)
	{
		FilterColumn filterColumn = new FilterColumn(c, this.ColumnIndex);
		if (this.IsTop10())
		{
			bool top;
			bool percent;
			int items;
			GetTop10Options(out top, out percent, out items);
			Top10Filter top10Filter = new Top10Filter(filterColumn, top, percent, items);
			filterColumn.cfcw(FilterType.Top10, top10Filter);
			top10Filter.cijk = this.FirstValue;
			return filterColumn;
		}
		// A null FirstValue restores a blank match for Equal or calls CustomFilters.cdbb() for
		// NotEqual; any other operator returns the column as constructed.
		if (this.FirstValue == null)
		{
			switch (this.FirstOperator)
			{
			case FilterOperatorType.Equal:
				filterColumn.FilterType = FilterType.MultipleFilters;
				filterColumn.FilterValues.cfdg = true;
				break;
			case FilterOperatorType.NotEqual:
				filterColumn.FilterType = FilterType.CustomFilters;
				filterColumn.CustomFilters.cdbb();
				break;
			}
			return filterColumn;
		}
		if (this.SecondOperator == FilterOperatorType.None)
		{
			// With one condition, a string value becomes a single FilterValues entry and anything
			// else becomes a one-condition custom filter.
			if (this.HasStringFirstValue())
			{
				filterColumn.FilterType = FilterType.MultipleFilters;
				filterColumn.FilterValues.cfdi(this.FirstValue.ToString(), false);
			}
			else
			{
				filterColumn.FilterType = FilterType.CustomFilters;
				filterColumn.CustomFilters.Custom(this.FirstOperator, this.FirstValue, false, FilterOperatorType.None, null);
			}
		}
		else if (this.HasStringFirstValue() && this.HasStringSecondValue())
		{
			filterColumn.FilterType = FilterType.MultipleFilters;
			filterColumn.FilterValues.cfdi(this.FirstValue.ToString(), false);
			if (this.SecondValue != null)
			{
				filterColumn.FilterType = FilterType.MultipleFilters;
				filterColumn.FilterValues.cfdi(this.SecondValue.ToString(), false);
			}
		}
		else
		{
			// Mixed or non-string pairs become a two-condition custom filter, with bit 1 choosing
			// and versus or.
			filterColumn.FilterType = FilterType.CustomFilters;
			filterColumn.CustomFilters.Custom(this.FirstOperator, this.FirstValue, this.IsAndOperator(), this.SecondOperator, this.SecondValue);
		}
		return filterColumn;
	}

	internal bool IsTop10()
	{
		return (this.Flags & 16) > 0;
	}
}
