/*
 * Applies formula reference updates to worksheets through the message handler callbacks. A
 * worksheet is accepted when no sheet filter is set or its index matches, and it then becomes the
 * current sheet of both the shared evaluation context and the shift rule. Each recognized action
 * prepares the context and sets whether the shift rule may shift. Formula bytes are then loaded
 * into the token reader, which walks their tokens through the shift rule.
 */
using System;

namespace Aspose.Cells;

internal sealed class SheetIndexFilter : MessageHandlerBase
{
	private readonly FormulaTokenReader tokenReader;

	private readonly EvalContext2 context;

	private readonly ReferenceShiftRule shiftRule;

	private readonly int sheetIndex;

	internal SheetIndexFilter(FormulaTokenReader reader, EvalContext2 evalContext, ReferenceShiftRule rule, int index)
	{
		tokenReader = reader;
		context = evalContext;
		shiftRule = rule;
		sheetIndex = index;
	}

	public override bool VisitWorksheet(Worksheet sheet)
	{
		// An index of -1 or below accepts every sheet. For example, with sheetIndex 2, a sheet
		// whose Index is 3 returns false and leaves the context and rule unchanged.
		if (sheetIndex > -1 && sheet.Index != sheetIndex)
		{
			return false;
		}
		context.CurrentSheet = sheet;
		shiftRule.AttachSheet(sheet);
		return true;
	}

	public override bool VisitAction(ActionKind action)
	{
		// shiftAllowed ends up true only for InsertCells, MoveRange, CopyRange and CopySheet.
		// Every other listed action sets it to false.
		switch (action)
		{
		case ActionKind.InsertCells:
			context.PrepareInsertCells();
			shiftRule.shiftAllowed = true;
			break;
		case ActionKind.DeleteCells:
			context.PrepareDeleteCells();
			shiftRule.shiftAllowed = false;
			break;
		case ActionKind.InsertRows:
			context.PrepareInsertRows();
			shiftRule.shiftAllowed = false;
			break;
		case ActionKind.DeleteColumns:
			context.PrepareDeleteColumns();
			shiftRule.shiftAllowed = false;
			break;
		case ActionKind.MoveRange:
			context.PrepareMoveRange();
			shiftRule.shiftAllowed = true;
			break;
		case ActionKind.CopyRange:
			context.PrepareCopyRange();
			shiftRule.shiftAllowed = true;
			break;
		case ActionKind.ClearRange:
			context.PrepareClearRange();
			shiftRule.shiftAllowed = false;
			break;
		case ActionKind.MoveSheet:
			context.PrepareMoveSheet();
			shiftRule.shiftAllowed = false;
			break;
		case ActionKind.SortRange:
			context.PrepareSortRange();
			shiftRule.shiftAllowed = false;
			break;
		case ActionKind.CopySheet:
			context.PrepareCopySheet();
			shiftRule.shiftAllowed = true;
			break;
		case ActionKind.InsertColumns:
			context.PrepareInsertColumns();
			shiftRule.shiftAllowed = false;
			break;
		case ActionKind.DeleteRows:
			context.PrepareDeleteRows();
			shiftRule.shiftAllowed = false;
			break;
		case ActionKind.RemoveSheet:
			context.PrepareRemoveSheet();
			shiftRule.shiftAllowed = false;
			break;
		// Unlisted actions leave the context and shiftAllowed untouched and report false.
		default:
			return false;
		}
		return true;
	}

	public override bool VisitBytes(byte[] data, int offset, int length)
	{
		tokenReader.WriteBytes(data, offset, length);
		// The rule's flags are refreshed after the bytes are loaded and before its token walk.
		shiftRule.RefreshFlags();
		tokenReader.VisitTokens(shiftRule);
		return false;
	}

	public override bool IsEnabled()
	{
		return true;
	}

	public override EvalContext2 State()
	{
		return context;
	}
}
