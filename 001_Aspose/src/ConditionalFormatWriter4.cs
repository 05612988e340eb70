/*
 * Visits the formula tokens of each condition in a conditional-format collection and turns the
 * references they hold into a tree of row-range sets, then applies that tree to the collection.
 * ApplyConditions first hands the collection to the nested range writer. It then loads each
 * condition's formula into the inner reader and visits it, so the On* overrides either route a
 * reference token to that writer or skip past it. The writer and this class share rootNode.
 * Afterwards the root's own ranges decide whether the collection is removed from cfhw or given new
 * ranges, and each descendant holding ranges becomes a new cfhw entry. The enabled flag, false
 * until SetEnabled runs, decides whether extraAreas are passed and whether 2D relative tokens are
 * routed.
 */
using System;
using System.Diagnostics;
using Aspose.Cells;

internal sealed partial class ConditionalFormatWriter4 : FormulaTokenVisitor
{
	/// <summary>
	/// Tree node that is itself a set of merged row ranges. parentNode, children, childCount and
	/// childIndex link it into the tree whose root this class shares with the range writer.
	/// </summary>
	private sealed class ConditionNode : MergedRowRanges
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly ConditionNode parentNode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int childCount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ConditionNode[] children;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int childIndex = -1;

		/// <summary>
		/// Root constructor: the parent is a separate parentless node of capacity 4, not null, so
		/// the root's parentNode is never null.
		/// </summary>
		internal ConditionNode(int capacity)
			: base(capacity)
		{
			parentNode = new ConditionNode();
		}

		private ConditionNode()
			: base(4)
		{
			parentNode = null;
		}

		private ConditionNode(ConditionNode parent, int index)
			: base(parent, false)
		{
			parentNode = parent;
			childIndex = index;
		}
	}

	private sealed partial class ConditionRangeWriter : RangeShiftBase
	{
		private readonly CellArea area;

		private readonly bool shiftFlag;

		private readonly ConditionNode rootNode;

		private CellArea currentArea;

		private CellAreaList currentAreas;

		private bool firstState;

		private bool secondState;

		private readonly SortedLongList sortedRows = new SortedLongList(4);

		private readonly acr pendingItems = new acr(4);

		private int[] buffer = new int[8];

		internal ConditionRangeWriter(CellArea area, bool shiftFlag, ConditionNode rootNode, int maxRow, int maxColumn)
			: base(maxRow, maxColumn)
		{
			this.area = area;
			this.shiftFlag = shiftFlag;
			this.rootNode = rootNode;
		}
	}

	/// <summary>
	/// On3dRef and OnArea3d compare this with the sheet index stored in each 3D token, so only
	/// references to this sheet reach the range writer.
	/// </summary>
	private readonly int sheetIndex;

	private readonly CellArea[] extraAreas;

	private readonly ConditionNode rootNode;

	private readonly ConditionRangeWriter rangeWriter;

	private bool enabled;

	internal ConditionalFormatWriter4(FormulaTokenReader reader, Worksheet sheet, CellArea area, bool shiftFlag, CellArea[] areas)
		: base(reader)
	{
		sheetIndex = sheet.cixw.cjev().amyl(sheet.cixw.cjey(), sheet.Index);
		extraAreas = areas;
		rootNode = new ConditionNode(4);
		// The values passed as maximum row and column depend on sheet.cizr().cisy(): 1048575 and
		// 16383 when it is true, 65535 and 255 otherwise.
		if (sheet.cizr().cisy())
		{
			rangeWriter = new ConditionRangeWriter(area, shiftFlag, rootNode, 1048575, 16383);
		}
		else
		{
			rangeWriter = new ConditionRangeWriter(area, shiftFlag, rootNode, 65535, 255);
		}
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	internal void ApplyConditions(FormatConditionCollection conditions)
	{
		// With enabled false, null is passed instead of the extra areas.
		rangeWriter.yqv(conditions, enabled ? extraAreas : null);
		// Walks from the last condition backwards. WriteBytes loads each formula, and VisitTokens
		// then calls back into the On* overrides of this object.
		for (int index = conditions.Count - 1; index > -1; index--)
		{
			FormatCondition formatCondition = conditions[index];
			switch (formatCondition.cfgr)
			{
			// Conditions of these types are skipped and no formula of theirs is visited.
			case FormatConditionType.Top10:
			case FormatConditionType.UniqueValues:
			case FormatConditionType.DuplicateValues:
			case FormatConditionType.ContainsBlanks:
			case FormatConditionType.NotContainsBlanks:
			case FormatConditionType.ContainsErrors:
			case FormatConditionType.NotContainsErrors:
			case FormatConditionType.AboveAverage:
				continue;
			// Text conditions visit only the cfhl formula, and only when it exists.
			case FormatConditionType.ContainsText:
			case FormatConditionType.NotContainsText:
			case FormatConditionType.BeginsWith:
			case FormatConditionType.EndsWith:
				if (formatCondition.cfhl() != null)
				{
					inner.WriteBytes(formatCondition.cfhl(), 0, -1);
					inner.VisitTokens(this);
				}
				continue;
			}
			if (formatCondition.cfhj() != null)
			{
				inner.WriteBytes(formatCondition.cfhj(), 0, -1);
				inner.VisitTokens(this);
			}
			// Between and NotBetween take a second formula from cfhl, which is visited after the
			// first.
			if (formatCondition.cfgq == OperatorType.Between || formatCondition.cfgq == OperatorType.NotBetween)
			{
				if (formatCondition.cfhl() != null)
				{
					inner.WriteBytes(formatCondition.cfhl(), 0, -1);
					inner.VisitTokens(this);
				}
			}
		}
		// With no child nodes there is nothing to add, and the collection is left as it is.
		if (rootNode.childCount <= 0)
		{
			return;
		}
		// If the root holds no ranges, the first entry equal to this collection found from the end
		// of cfhw is removed. Otherwise cfhz receives bzky(-1) and then bzky with the root.
		if (rootNode.bzle() < 1)
		{
			for (int index = conditions.cfhw.Count - 1; index > -1; index--)
			{
				if (conditions.cfhw[index] == conditions)
				{
					conditions.cfhw.RemoveAt(index);
					break;
				}
			}
		}
		else
		{
			conditions.cfhz.bzky(-1);
			conditions.cfhz.bzky(rootNode);
		}
		// Each child subtree is then added depth-first through AddNodeConditions.
		for (int i = 0; i < rootNode.childCount; i++)
		{
			AddNodeConditions(conditions, rootNode.children[i]);
		}
	}

	/// <summary>
	/// Returns false in every branch. When enabled, the flag byte is read and the reference goes to
	/// the range writer only if either top bit (mask 192) is set; otherwise the reader advances by
	/// ReadRowCount(). When disabled, the inner reader handles the token itself.
	/// </summary>
	public override bool OnRefN()
	{
		if (enabled)
		{
			inner.AdvanceTokenBy(1);
			if ((inner.ReadByte() & 192) != 0)
			{
				rangeWriter.yqv(inner);
			}
			else
			{
				inner.AdvanceTokenBy(inner.ReadRowCount());
			}
		}
		else
		{
			inner.OnRefN();
		}
		return false;
	}

	public override bool OnAreaN()
	{
		if (enabled)
		{
			inner.AdvanceTokenBy(1);
			// || short-circuits, so ReadOperandType runs only when the peeked byte has neither top
			// bit set.
			if ((inner.PeekByte() & 192) != 0 || (inner.ReadOperandType() & 192) != 0)
			{
				rangeWriter.yra(inner);
			}
			else
			{
				inner.AdvanceTokenBy(inner.ReadSheetIndex());
			}
		}
		else
		{
			inner.OnAreaN();
		}
		return false;
	}

	/// <summary>
	/// Unlike the 2D handlers, this ignores enabled. The reference is passed on only if a top flag
	/// bit is set and the 16-bit value in the two bytes before the token position equals
	/// sheetIndex.
	/// </summary>
	public override bool On3dRef()
	{
		inner.AdvanceTokenBy(3);
		if ((inner.ReadByte() & 192) != 0 && sheetIndex == BitConverter.ToUInt16(inner.GetBuffer(), inner.GetTokenPos() - 2))
		{
			rangeWriter.yqv(inner);
		}
		else
		{
			inner.AdvanceTokenBy(inner.ReadRowCount());
		}
		return false;
	}

	public override bool OnArea3d()
	{
		inner.AdvanceTokenBy(3);
		if (((inner.PeekByte() & 192) != 0 || (inner.ReadOperandType() & 192) != 0) && sheetIndex == BitConverter.ToUInt16(inner.GetBuffer(), inner.GetTokenPos() - 2))
		{
			rangeWriter.yra(inner);
		}
		else
		{
			inner.AdvanceTokenBy(inner.ReadSheetIndex());
		}
		return false;
	}

	/// <summary>
	/// Pre-order walk. A node holding ranges (bzle() &gt; 0) is copied into a new MergedRowRanges
	/// of that size, which initialises a freshly added cfhw entry through cfie. A node without
	/// ranges adds nothing, but its children are still visited in index order.
	/// </summary>
	private static void AddNodeConditions(FormatConditionCollection conditions, ConditionNode node)
	{
		if (node.bzle() > 0)
		{
			MergedRowRanges ranges = new MergedRowRanges(node.bzle());
			ranges.bzky(node);
			conditions.cfhw[conditions.cfhw.Add()].cfie(conditions, ranges, (CopyOptions)null, conditions.cfhw.ccwz);
		}
		if (node.childCount <= 0)
		{
			return;
		}
		for (int i = 0; i < node.childCount; i++)
		{
			AddNodeConditions(conditions, node.children[i]);
		}
	}
}
