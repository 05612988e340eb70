/*
 * Answers two layout questions about a pivot table from its auto-format type and its counts of
 * column and data fields. It also gathers the values one pivot field takes across a list of row
 * batches for a consolidation function. The gatherer reads each batch's operand for the field in
 * one of two ways: directly, or through the cache's shared-item list when useSharedItems flags the
 * field. It reports how many values it counted and whether any value was neither a number nor a
 * string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotTableHelper
{
	/// <summary>
	/// Only the Report1 to Report10 formats can pass. Within them the layout is simple in two
	/// cases: there are no column fields and at most one data field, or the sole column field is
	/// the values field and there are several data fields. For example, Report3 with the values
	/// field as its one column field passes with two data fields but fails with one.
	/// </summary>
	internal static bool HasSimpleLayout(PivotTable pivotTable)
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
			if (pivotTable.ColumnFields.Count > 1)
			{
				return false;
			}
			if (pivotTable.ColumnFields.Count == 1)
			{
				// Casting both sides to object makes this a reference comparison, so it holds only
				// when the column field is the very ValuesField object.
				if (pivotTable.DataFields.Count <= 1 || (object)pivotTable.ColumnFields[0] != (object)pivotTable.ValuesField)
				{
					return false;
				}
			}
			else if (pivotTable.DataFields.Count > 1)
			{
				return false;
			}
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Requires exactly one data field. With no column fields only Classic qualifies; with any
	/// column fields, None, Classic and Table1 to Table10 qualify.
	/// </summary>
	internal static bool HasSingleDataFieldLayout(PivotTable pivotTable)
	{
		if (pivotTable.DataFields.Count != 1)
		{
			return false;
		}
		if (pivotTable.ColumnFields.Count == 0)
		{
			return pivotTable.AutoFormatType == PivotTableAutoFormatType.Classic;
		}
		switch (pivotTable.AutoFormatType)
		{
		case PivotTableAutoFormatType.None:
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
		default:
			return false;
		}
	}

	/// <summary>
	/// Returns an empty list with count 0 when the field index falls outside useSharedItems. For
	/// Count and CountNums only count is raised and the list stays empty. For any other function
	/// each number or string value is both added and counted, so count equals the list's length on
	/// return.
	/// </summary>
	internal static ArrayList CollectPivotItems(List<ChunkBatch> batches, bool skipMarked, PivotField field, bool[] useSharedItems, ConsolidationFunction function, PivotCache cache, out int count, out bool hasOtherValues)
	{
		count = 0;
		hasOtherValues = false;
		int fieldIndex = field.cgkq;
		ArrayList arrayList = new ArrayList();
		if (fieldIndex < 0 || fieldIndex >= useSharedItems.Length)
		{
			return arrayList;
		}
		if (useSharedItems[fieldIndex])
		{
			ValueCollection2 sharedItems = cache.cgij[fieldIndex].ahmw;
			if (sharedItems == null || sharedItems.Count == 0)
			{
				count = 0;
				return arrayList;
			}
			// For Count with three batches, one skipped as marked and one holding a null operand,
			// count ends at 1.
			for (int j = 0; j < batches.Count; j++)
			{
				ChunkBatch batch = batches[j];
				// With skipMarked set, batches whose ablg is true contribute nothing.
				if (skipMarked && batch.ablg)
				{
					continue;
				}
				Operand2 operand = batch.ablf[fieldIndex];
				if (operand == null)
				{
					continue;
				}
				// The value from GetErrorCode is used as an index into the shared items; indexes
				// at or past the end, and items of FIELD_UNKNOWN kind, are skipped.
				int itemIndex = operand.GetErrorCode();
				if (itemIndex >= sharedItems.Count)
				{
					continue;
				}
				FormulaValue3 item = sharedItems[itemIndex];
				if (item.GetKind() == ValueKind7.FIELD_UNKNOWN)
				{
					continue;
				}
				// Count counts every known item and CountNums only FIELD_DOUBLE items; both move
				// on to the next batch without touching the list.
				switch (function)
				{
				case ConsolidationFunction.Count:
					count++;
					continue;
				case ConsolidationFunction.CountNums:
					if (item.GetKind() != ValueKind7.FIELD_DOUBLE)
					{
						continue;
					}
					count++;
					continue;
				}
				switch (item.GetKind())
				{
				case ValueKind7.FIELD_DOUBLE:
					arrayList.Add(item.GetNumber());
					count++;
					break;
				case ValueKind7.FIELD_STRING:
					arrayList.Add(item.GetNumber());
					count++;
					break;
				// Any kind other than double or string sets hasOtherValues but is neither added
				// nor counted.
				default:
					hasOtherValues = true;
					break;
				}
			}
		}
		else
		{
			// Without shared items the operand itself carries the kind and value, and the same
			// counting rules apply.
			for (int k = 0; k < batches.Count; k++)
			{
				ChunkBatch batch = batches[k];
				if (skipMarked && batch.ablg)
				{
					continue;
				}
				Operand2 operand = batch.ablf[fieldIndex];
				if (operand == null || operand.GetKind() == ValueKind7.FIELD_UNKNOWN)
				{
					continue;
				}
				switch (function)
				{
				case ConsolidationFunction.Count:
					count++;
					continue;
				case ConsolidationFunction.CountNums:
					if (operand.GetKind() != ValueKind7.FIELD_DOUBLE)
					{
						continue;
					}
					count++;
					continue;
				}
				switch (operand.GetKind())
				{
				case ValueKind7.FIELD_DOUBLE:
					arrayList.Add(operand.GetNumber());
					count++;
					break;
				case ValueKind7.FIELD_STRING:
					arrayList.Add(operand.GetNumber());
					count++;
					break;
				default:
					hasOtherValues = true;
					break;
				}
			}
		}
		return arrayList;
	}
}
