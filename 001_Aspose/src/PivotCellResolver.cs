/*
 * Resolves a pivot-table lookup to a worksheet cell value: given a data field name and
 * field-name/item-value pairs, it marks the chosen item index of each named row or column field in
 * two selection arrays. It then finds the single row line and single column line of the laid-out
 * pivot table that match those selections, and reads the cell at that offset from the data area.
 * Both selection arrays keep four leading slots, and slot 4+position holds the item index for the
 * field at that axis position, with -1 meaning no item chosen. LocateItems fills the arrays before
 * FindLine reads them.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotCellResolver
{
	private PivotTable pivotTable;

	internal PivotCellResolver(PivotTable table)
	{
		this.pivotTable = table;
	}

	/// <summary>
	/// Maps a cache value to a formula value by its kind. Both a null value and the Null kind give
	/// NullRef, zero dates and numbers reuse the shared Zero instance, and any unlisted kind
	/// returns null.
	/// </summary>
	internal FormulaValue2 ToCellValue(FormulaValue3 value)
	{
		if (value == null)
		{
			return NullTypeMarker.NullRef;
		}
		ValueKind7 kind = value.GetKind();
		switch (kind)
		{
			case ValueKind7.Boolean:
				if (!value.IsError())
				{
					return BoolValue.FalseInstance;
				}
				return BoolValue.TrueInstance;
			case ValueKind7.DateTime:
			{
				double dateNumber = value.GetNumber();
				if (dateNumber == 0)
				{
					return NumberValue.Zero;
				}
				return new NumberValue(dateNumber);
			}
			case ValueKind7.Number:
			{
				double number = value.GetNumber();
				if (number == 0)
				{
					return NumberValue.Zero;
				}
				return new NumberValue(number);
			}
			case ValueKind7.String:
				return new StringValue2(value.GetStringValue());
			case ValueKind7.Error:
				return ErrorValue.FromCode(value.GetByteValue());
			case ValueKind7.Null:
				return NullTypeMarker.NullRef;
			default:
				return null;
		}
	}

	/// <summary>
	/// Sets the item as the criteria's left operand and evaluates it. If that fails, and a text
	/// criterion sits against a numeric item, it retries once with the number rewritten through
	/// ToString and parsed as a literal. The criteria keeps whichever left operand was set last.
	/// </summary>
	private bool MatchesItem(CriteriaExpression criteria, FormulaValue3 item, EvalContext3 context)
	{
		criteria.SetLeft(this.ToCellValue(item));
		FormulaValue2 result = criteria.ResolveCached(context);
		if (result.GetValueKind() == ValueKind4.Boolean && ((BoolValue)result).IsTrue())
		{
			return true;
		}
		if (criteria.GetRight().GetValueKind() == ValueKind4.String && criteria.GetLeft().GetValueKind() == ValueKind4.Double)
		{
			criteria.SetLeft(ValueConverter2.ParseLiteralNumber(item.GetNumber().ToString(), context));
			result = criteria.ResolveCached(context);
			if (result.GetValueKind() == ValueKind4.Boolean && ((BoolValue)result).IsTrue())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reads pairs from args[2] onward, as field name then item value. It returns false as soon as
	/// a field is unknown, is not on the row or column axis, has no items, or has no matching item.
	/// The first matching cache index wins.
	/// </summary>
	private bool LocateItems(FormulaValue2[] args, EvalContext3 context, int[] rowSelection, int[] columnSelection, int dataFieldIndex)
	{
		CriteriaExpression criteria = CriteriaExpression.MakeNone();
		for (int argIndex = 2; argIndex < args.Length; argIndex += 2)
		{
			string fieldName = args[argIndex].GetKindFor(context).GetText();
			PivotField field = this.pivotTable.BaseFields[fieldName];
			if (field == null)
			{
				return false;
			}
			if (field.AxisType != PivotFieldType.Row && field.AxisType != PivotFieldType.Column)
			{
				return false;
			}
			if (field.CacheItems == null || field.PivotItems.Count == 0)
			{
				return false;
			}
			// One criteria object is reused for every pair, and only its right operand changes.
			criteria.SetRight(args[argIndex + 1]);
			bool found = false;
			int position = field.Position;
			for (int itemIndex = 0; itemIndex < field.CacheItems.Count; itemIndex++)
			{
				FormulaValue3 item = field.CacheItems[itemIndex].GetCacheValue();
				// Shared items are tried only when the field shows all items.
				if (field.ShowAllItems || !item.IsShared)
				{
					if (MatchesItem(criteria, item, context))
					{
						found = true;
						if (field.AxisType == PivotFieldType.Row)
						{
							rowSelection[4 + position] = itemIndex;
							break;
						}
						else
						{
							columnSelection[4 + position] = itemIndex;
							break;
						}
					}
				}
			}
			if (!found)
			{
				return false;
			}
		}
		// The values field is treated as another axis field, and its slot takes the data field
		// index.
		int valuesPosition = -1;
		if (this.pivotTable.ValuesField != null)
		{
			valuesPosition = this.pivotTable.ValuesField.Position;
			if (this.pivotTable.ValuesField.AxisType == PivotFieldType.Row)
			{
				rowSelection[4 + valuesPosition] = dataFieldIndex;
			}
			else
			{
				columnSelection[4 + valuesPosition] = dataFieldIndex;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the index of the unique path matching the selection, 0 for an axis with no fields
	/// and no paths, or -1 for no match, an ambiguous match, hidden grand totals, or a subtotal
	/// count other than 1. Example: with two fields, slots {…, 2, -1} give selectedCount 1,
	/// lastField 0 and wantSubtotal true, so it seeks the subtotal line of item 2 of field 0.
	/// </summary>
	private int FindLine(List<PivotItemPath> paths, int[] selection, PivotFieldCollection fields)
	{
		if (paths.Count == 0 && fields.Count == 0)
		{
			return 0;
		}
		int offset = 4;
		// A last slot of -1 means the deepest field is unselected, so a subtotal line is wanted.
		bool wantSubtotal = selection[selection.Length - 1] == -1;
		int index;
		int selectedCount = 0;
		int lastField = -1;
		int lastSlot = -1;
		for (index = offset; index < selection.Length; index++)
		{
			if (selection[index] != -1)
			{
				lastSlot = index;
				lastField = index - offset;
				selectedCount++;
			}
		}
		bool grandTotal = false;
		int valuesPosition = -1;
		if (this.pivotTable.ValuesField != null && this.pivotTable.ValuesField.AxisType == fields.Type)
		{
			valuesPosition = this.pivotTable.ValuesField.Position;
			if (fields.Count == 1)
			{
				wantSubtotal = false;
			}
			else if (selectedCount == 1)
			{
				grandTotal = true;
			}
		}
		else if (selectedCount == 0 && fields.Count != 0)
		{
			grandTotal = true;
		}
		if (grandTotal)
		{
			if (fields.Type == PivotFieldType.Row && !this.pivotTable.ShowColumnGrandTotals || fields.Type == PivotFieldType.Column && !this.pivotTable.ShowRowGrandTotals)
			{
				return -1;
			}
		}
		else if (wantSubtotal && selectedCount > 0)
		{
			PivotField field = fields[lastField];
			if (field != this.pivotTable.ValuesField)
			{
				if (field.PivotItems[selection[offset + lastField]].IsDetailHidden())
				{
					wantSubtotal = false;
				}
				else if (field.AxisType != PivotFieldType.Column && field.ShowInOutlineForm && field.ShowSubtotalAtTop)
				{
					wantSubtotal = false;
				}
				if (wantSubtotal && field.GetSubtotalCount() != 1)
				{
					return -1;
				}
			}
		}
		int foundLine = -1;
		int[] itemSlots = new int[selection.Length];
		for (index = 0; index < paths.Count; index++)
		{
			PivotItemPath path = paths[index];
			int[] slots = path.Slots;
			if (path.GetLineKind() != AxisEntryKind.FOR_TEST_FIELD_NOT_EXIST)
			{
				bool collapsed = path.IsCollapsed();
				bool subtotal = path.IsSubtotalFlagged();
				// Each path stores only the slots from offset+level on. Earlier itemSlots entries
				// keep values copied from previous paths, so the paths must be walked in order.
				int level = slots[0];
				System.Array.Copy((System.Array)slots, offset + level, (System.Array)itemSlots, offset + level, slots.Length - (offset + level));
				if (grandTotal)
				{
					if (!collapsed)
					{
						continue;
					}
				}
				else if (collapsed || wantSubtotal != subtotal || path.GetFieldIndex() != lastField + 1)
				{
					continue;
				}
				bool matches = true;
				for (int i = offset; i <= lastSlot; i++)
				{
					if (selection[i] != -1)
					{
						// For the values field slot on total lines, the level flags are compared
						// instead of the item slots.
						if (valuesPosition != -1 && i == valuesPosition + offset)
						{
							if (grandTotal)
							{
								if (collapsed && path.GetLevelFlags() == selection[i])
								{
									continue;
								}
								matches = false;
							}
							else if (wantSubtotal)
							{
								if (subtotal && path.GetLevelFlags() == selection[i])
								{
									continue;
								}
								matches = false;
							}
							else
							{
								if (itemSlots[i] == selection[i])
								{
									continue;
								}
								matches = false;
							}
						}
						else if (itemSlots[i] != selection[i])
						{
							matches = false;
						}
					}
				}
				if (matches)
				{
					// A second match makes the lookup ambiguous.
					if (foundLine != -1)
					{
						return -1;
					}
					foundLine = index;
				}
			}
		}
		return foundLine;
	}

	internal FormulaValue2 GetDataFieldValue(string dataFieldName, FormulaValue2[] args, EvalContext3 context)
	{
		// An unknown data field, a failed item lookup, or an unresolved line all yield RefError.
		int dataFieldIndex = this.pivotTable.DataFields.IndexOfName(dataFieldName);
		if (dataFieldIndex == -1)
		{
			return ErrorValue.RefError;
		}
		// The paths and data origin used below come from the layout, so it is calculated first if
		// needed.
		if (!this.pivotTable.IsLayoutCalculated)
		{
			this.pivotTable.CalculateLayout();
		}
		int offset = 4;
		int[] rowSelection = new int[offset + this.pivotTable.RowFields.Count];
		int i;
		for (i = 0; i < this.pivotTable.RowFields.Count; i++)
		{
			rowSelection[offset + i] = -1;
		}
		int[] columnSelection = new int[4 + this.pivotTable.ColumnFields.Count];
		for (int j = 0; j < this.pivotTable.ColumnFields.Count; j++)
		{
			columnSelection[offset + j] = -1;
		}
		if (!LocateItems(args, context, rowSelection, columnSelection, dataFieldIndex))
		{
			return ErrorValue.RefError;
		}
		int rowLine = this.FindLine(this.pivotTable.RowItemPaths, rowSelection, this.pivotTable.RowFields);
		if (rowLine == -1)
		{
			return ErrorValue.RefError;
		}
		int columnLine = this.FindLine(this.pivotTable.ColumnItemPaths, columnSelection, this.pivotTable.ColumnFields);
		if (columnLine == -1)
		{
			return ErrorValue.RefError;
		}
		// Line indexes are offsets from the data origin. For example, DataFirstRow 5 and rowLine 3
		// read row 8.
		int row = this.pivotTable.DataFirstRow + rowLine;
		int column = this.pivotTable.DataFirstColumn + columnLine;
		Cells cells = this.pivotTable.GetWorksheet().Cells;
		return ValueConverter2.EvaluateCellResult(cells, row, column, true, context);
	}
}
