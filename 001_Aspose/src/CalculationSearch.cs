/*
 * Turns a formula held in a byte buffer into cell areas or worksheet ranges. CreateCalculator
 * builds a non-recursive, reference-returning context at a given cell. SearchCellRanges uses that
 * context to parse and resolve the formula, giving one area for a plain reference or several for a
 * priority-16 operator split by FlattenUnion. FindFirstRange and FindRanges map those areas onto
 * sheets through ResolveRange, while FindRangeInSheet works on one given sheet.
 */
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class CalculationSearch
{
	/// <summary>
	/// Index 0, negative indices and indices at or past sheets.Count all use sheets[0]; for
	/// example, index 5 with 3 sheets uses sheets[0]. The column is narrowed to short.
	/// </summary>
	internal static EvalContext3 CreateCalculator(ActionKind action, object state, WorksheetCollection sheets, int sheetIndex, int row, int column)
	{
		CalculationOptions calculationOptions = new CalculationOptions();
		calculationOptions.Recursive = false;
		int index = 0;
		if (sheetIndex > 0 && sheetIndex < sheets.Count)
		{
			index = sheetIndex;
		}
		EvalContext3 context = new EvalContext3(sheets[index], CalcTarget.Reference, calculationOptions);
		context.SetAction(action, state);
		context.Row = row;
		context.Column = (short)column;
		return context;
	}

	/// <summary>
	/// Returns null or a non-empty array. A parse failure, any other result kind and a union with
	/// no reference parts all give null. The context is disposed on every path, after each area has
	/// been taken through Copy().
	/// </summary>
	internal static CellRange[] SearchCellRanges(ActionKind action, object state, bool flag, byte[] formula, int offset, int length, int row, int column, WorksheetCollection sheets, int sheetIndex)
	{
		EvalContext3 context = CreateCalculator(action, state, sheets, sheetIndex, row, column);
		FormulaValue2 parsed = FormulaParser.Parse(context, formula, offset, length);
		if (parsed == null)
		{
			context.Dispose();
			context = null;
			return null;
		}
		FormulaValue2 resolved = ValueConverter2.SafeResolveReference(parsed, context);
		if (resolved.IsCellReference())
		{
			context.Dispose();
			context = null;
			return new CellRange[1] { ((ReferenceExpression)resolved).GetArea().Copy() };
		}
		if (resolved.IsOperator())
		{
			FormulaNodeBase node = (FormulaNodeBase)resolved;
			// Only operators of priority 16 are split; any other operator falls through to the
			// null return.
			if (node.GetPriority() == 16)
			{
				FormulaValue2[] parts = ValueConverter2.FlattenUnion((ReferenceOperator)node);
				ArrayList areas = new ArrayList(parts.Length);
				for (int j = 0; j < parts.Length; j++)
				{
					// Parts that do not resolve to a cell reference are dropped, so a three-part
					// union with one such part returns two areas.
					FormulaValue2 part = ValueConverter2.SafeResolveReference(parts[j], context);
					if (part.IsCellReference())
					{
						areas.Add(((ReferenceExpression)part).GetArea().Copy());
					}
				}
				if (areas.Count > 0)
				{
					CellRange[] result = new CellRange[areas.Count];
					for (int k = 0; k < result.Length; k++)
					{
						result[k] = (CellRange)areas[k];
					}
					context.Dispose();
					context = null;
					return result;
				}
			}
		}
		context.Dispose();
		context = null;
		return null;
	}

	/// <summary>
	/// When areas is not null, areas[0] always exists. Later areas are ignored, and ResolveRange
	/// can still turn the first one into null.
	/// </summary>
	internal static Range FindFirstRange(ActionKind action, object state, bool flag, byte[] formula, int offset, int length, int row, int column, WorksheetCollection sheets, int sheetIndex)
	{
		CellRange[] areas = SearchCellRanges(action, state, flag, formula, offset, length, row, column, sheets, sheetIndex);
		if (areas == null)
		{
			return null;
		}
		return ResolveRange(sheets, areas[0], sheetIndex);
	}

	internal static Range[] FindRanges(ActionKind action, object state, bool flag, byte[] formula, int offset, int length, int row, int column, WorksheetCollection sheets, int sheetIndex)
	{
		CellRange[] areas = SearchCellRanges(action, state, flag, formula, offset, length, row, column, sheets, sheetIndex);
		if (areas == null || areas.Length == 0)
		{
			return null;
		}
		List<Range> list = new List<Range>(areas.Length);
		for (int j = 0; j < areas.Length; j++)
		{
			Range range = ResolveRange(sheets, areas[j], sheetIndex);
			if (range != null)
			{
				list.Add(range);
			}
		}
		if (list.Count > 0)
		{
			Range[] result = new Range[list.Count];
			for (int k = 0; k < result.Length; k++)
			{
				result[k] = list[k];
			}
			return result;
		}
		return null;
	}

	/// <summary>
	/// An external reference is accepted only for this workbook's own link and a single sheet,
	/// whose FirstSheet then overrides sheetIndex. Out-of-range sheets give null. An area at row 2,
	/// column 1 spanning 3 rows and 1 column becomes CreateRange(2, 1, 3, 1).
	/// </summary>
	internal static Range ResolveRange(WorksheetCollection sheets, CellRange area, int sheetIndex)
	{
		if (area.GetExternalReference() != null)
		{
			if (area.GetExternalReference().LinkIndex != sheets.GetSelfLinkIndex())
			{
				return null;
			}
			sheetIndex = area.GetExternalReference().FirstSheet;
			if (sheetIndex != area.GetExternalReference().LastSheet)
			{
				return null;
			}
		}
		if (sheetIndex < 0 || sheetIndex >= sheets.Count)
		{
			return null;
		}
		return sheets[sheetIndex].Cells.CreateRange(area.FirstRow(), area.FirstColumn(), area.RowCount(), area.ColumnCount());
	}

	/// <summary>
	/// Handles only a single reference, not unions, and resolves with ResolveChainBrent. The Range
	/// is built before Dispose because ToRange uses the context; createRange false yields null.
	/// </summary>
	internal static Range FindRangeInSheet(Worksheet sheet, ActionKind action, object state, byte[] formula, int offset, int length, int row, int column, bool createRange)
	{
		CalculationOptions calculationOptions = new CalculationOptions();
		calculationOptions.Recursive = false;
		EvalContext3 context = new EvalContext3(sheet, CalcTarget.Reference, calculationOptions)
		{
			Row = row,
			Column = (short)column
		};
		context.SetAction(action, state);
		FormulaValue2 value = FormulaParser.Parse(context, formula, offset, length);
		if (value == null)
		{
			context.Dispose();
			return null;
		}
		value = ValueConverter2.ResolveChainBrent(value, context);
		Range result = null;
		if (value.IsCellReference())
		{
			CellRange area = ((ReferenceExpression)value).GetArea();
			if (createRange && area != null)
			{
				result = area.ToRange(context);
			}
			else
			{
				result = null;
			}
		}
		context.Dispose();
		return result;
	}
}
