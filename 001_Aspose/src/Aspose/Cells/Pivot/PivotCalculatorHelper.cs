/*
 * Static helpers for pivot calculation. Two predicates classify a pivot table's layout from its
 * auto-format type and its counts of column and data fields. Two routines gather numbers for
 * aggregation: one works from a single worksheet cell, and the other works from a list of cache
 * row records for one data field. GetNumbericList reads each record's value either through the
 * cache field's shared items or directly from the record, depending on that field's flag.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Pivot
{
	internal class PivotCalculatorHelper
	{
		/// <summary>
		/// True only for the Report1–Report10 formats whose data layout fits. That means either no
		/// column fields and at most one data field, or one column field that is DataField with two
		/// or more data fields. E.g. Report3 with DataField as its only column field gives true
		/// with three data fields and false with one.
		/// </summary>
		internal static bool IsActualReport(PivotTable pivotTable)
		{
			switch (pivotTable.AutoFormatType)
			{
				case PivotTableAutoFormatType.Report1:
				case PivotTableAutoFormatType.Report2:
				case PivotTableAutoFormatType.Report3:
				case PivotTableAutoFormatType.Report4:
				case PivotTableAutoFormatType.Report5:
				case PivotTableAutoFormatType.Report6:
				case PivotTableAutoFormatType.Report7:
				case PivotTableAutoFormatType.Report8:
				case PivotTableAutoFormatType.Report9:
				case PivotTableAutoFormatType.Report10:
					break;
				default:
					return false;
			}
			if (pivotTable.ColumnFields.Count > 1)
			{
				return false;
			}
			else if (pivotTable.ColumnFields.Count == 1)
			{
				if (pivotTable.DataFields.Count <= 1 || pivotTable.ColumnFields[0] != pivotTable.DataField)
				{
					return false;
				}
			}
			else if (pivotTable.DataFields.Count > 1)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Requires exactly one data field. With no column fields only Classic qualifies; otherwise
		/// None, Classic and Table1–Table10 do, and Report formats do not.
		/// </summary>
		internal static bool HasCorner(PivotTable pivotTable)
		{
			if (pivotTable.DataFields.Count != 1)
			{
				return false;
			}
			else if (pivotTable.ColumnFields.Count == 0)
			{
				return pivotTable.AutoFormatType == PivotTableAutoFormatType.Classic;
			}
			switch (pivotTable.AutoFormatType)
			{
				case PivotTableAutoFormatType.None:
					return true;
				case PivotTableAutoFormatType.Classic:
				case PivotTableAutoFormatType.Table1:
				case PivotTableAutoFormatType.Table2:
				case PivotTableAutoFormatType.Table3:
				case PivotTableAutoFormatType.Table4:
				case PivotTableAutoFormatType.Table5:
				case PivotTableAutoFormatType.Table6:
				case PivotTableAutoFormatType.Table7:
				case PivotTableAutoFormatType.Table8:
				case PivotTableAutoFormatType.Table9:
				case PivotTableAutoFormatType.Table10:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Dates and numbers add their double and count; booleans add 1.0 or 0.0 and count; strings
		/// only count; blanks do nothing. An error cell returns false and changes neither, so
		/// callers can stop on it.
		/// </summary>
		internal static bool AddNumberic(ArrayList list, Cell cell, ref int count)
		{
			switch (cell.Type)
			{
				case CellValueType.IsDateTime:
				case CellValueType.IsNumeric:
					list.Add(cell.DoubleValue);
					count++;
					break;
				case CellValueType.IsBool:
					list.Add(cell.BoolValue ? 1.0 : 0);
					count++;
					break;
				case CellValueType.IsString:
					count++;
					break;
				case CellValueType.IsNull:
					break;
				case CellValueType.IsError:
					return false;
			}
			return true;
		}

		/// <summary>
		/// Outputs are reset first, and an out-of-range BaseIndex returns the empty list.
		/// UnCalculate records are skipped when ignore is set, and blanks never count. Count counts
		/// every other entry and CountNums counts only numbers. Other functions add numbers and
		/// dates (as serial doubles) and count them, while any other type only sets hasItem.
		/// </summary>
		internal static ArrayList GetNumbericList(List<RowDataNode> C8Records, bool ignore, PivotField dataField, bool[] flags, ConsolidationFunction function, PivotCache cache, out int count, out bool hasItem)
		{
			count = 0;
			hasItem = false;
			int dataFieldIndex = dataField.BaseIndex;
			ArrayList list = new ArrayList();
			if (dataFieldIndex < 0 || dataFieldIndex >= flags.Length) return list;
			// With the flag set, a record holds an index into the cache field's shared items, so
			// each index is resolved through sic and indices past its end are skipped.
			if (flags[dataFieldIndex])
			{
				PivotCacheField pcf = ((PivotCacheField)cache._PivotCacheFields[dataFieldIndex]);
				SharedItemCollection sic = pcf._data;
				// Without shared items nothing can be resolved, so the result is empty even when
				// records exist.
				if (sic == null || sic.Count == 0)
				{
					count = 0;
					return list;
				}
				for (int i = 0; i < C8Records.Count; i++)
				{
					RowDataNode C8Record = C8Records[i];
					if (ignore && C8Record.UnCalculate) continue;
					PivotRecordSharedItem psi = C8Record.RowData[dataFieldIndex];
					if (psi == null) continue;
					int index = psi.IndexValue;
					if (index >= sic.Count) continue;
					SharedItem c8 = sic[index];
					if (c8.ItemType == SharedItemType.BlankValue) continue;
					switch (function)
					{
						case ConsolidationFunction.Count:
							count++;
							break;
						case ConsolidationFunction.CountNums:
							if (c8.ItemType == SharedItemType.NumberValue) count++;
							break;
						default:
							switch (c8.ItemType)
							{
								case SharedItemType.NumberValue:
									list.Add(c8.DoubleValue);
									count++;
									break;
								case SharedItemType.DateTimeValue:
									list.Add(CellsHelper.GetDoubleFromDateTime(c8.DateTimeValue, false));
									count++;
									break;
								default:
									hasItem = true;
									break;
							}
							break;
					}
				}
			}
			else
			{
				// Here the record item carries the value itself, so its own type and value are
				// used.
				for (int i = 0; i < C8Records.Count; i++)
				{
					RowDataNode C8Record = C8Records[i];
					if (ignore && C8Record.UnCalculate) continue;
					PivotRecordSharedItem psi = C8Record.RowData[dataFieldIndex];
					if (psi == null || psi.ItemType == SharedItemType.BlankValue) continue;
					switch (function)
					{
						case ConsolidationFunction.Count:
							count++;
							break;
						case ConsolidationFunction.CountNums:
							if (psi.ItemType == SharedItemType.NumberValue) count++;
							break;
						default:
							switch (psi.ItemType)
							{
								case SharedItemType.NumberValue:
									list.Add(psi.DoubleValue);
									count++;
									break;
								case SharedItemType.DateTimeValue:
									list.Add(CellsHelper.GetDoubleFromDateTime(psi.DateTimeValue, false));
									count++;
									break;
								default:
									hasItem = true;
									break;
							}
							break;
					}
				}
			}
			return list;
		}
	}
}
