/*
 * Splits a cell's children at a break point for line layout and keeps the overflow as the
 * compiler's next cell. Removed items are either disposed at once or parked in the compiler's
 * else-node and body-node lists until a later BreakLine or Reset. Several reset hooks flush the
 * writer context when a matching dirty flag is set, then defer to the base class.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;

internal class ChunkLoader : ParagraphLayout5
{
	internal override TagWriterElement BreakLine(int depth, int limit)
	{
		FormulaCompiler compiler = (FormulaCompiler)GetContext();
		GetContext().SetDepth(depth);
		StyledElement2 element = compiler.ReadCurrentCell();
		// Items parked as else-nodes by DisposeAndRemove during the previous break are released
		// here before new work starts.
		ResourceBase2.DisposeAll(compiler.GetElseNodes());
		ResetCurrent();
		TagWriterElement result;
		// When CheckBox accepts the element, no split happens and the caller gets null.
		if (CheckBox(element))
		{
			result = null;
		}
		else
		{
			int i = FindBreak(element.GetChildren(), limit, GetWriter().GetBreakMode());
			// The tail from the break index onward is cut off. With 5 children and a break at 3,
			// the list holds children 3 and 4.
			List<ResourceBase2> list = element.GetChildren().GetRange(i, element.GetChildren().Count - i);
			TrimMarks(element, i);
			ProcessItems(list, GetWriter().GetPendingDepth() > 0);
			// The overflow becomes the compiler's next cell, or the cell is cleared when nothing
			// overflowed.
			compiler.WriteCell(list.Count == 0 ? null : GetNodeFactory().CreateNode(list, 0, true));
			result = GetNodeFactory().CreateElement(element.GetChildren(), limit, false, GetWriter().GetBreakMode());
		}
		return result;
	}
	protected override void ResetCurrent()
	{
		// Flushes only when a current object exists and the flat content stream is marked dirty,
		// so the base reset sees the flushed state.
		if (GetWriter().Context.GetCurrent() != null && GetWriter().Context.IsDirty(DirtyFlag.FlatContentStream))
		{
			GetWriter().Context.Flush();
		}
		base.ResetCurrent();
	}
	protected override void ApplyItemAt(BaseNode node, int index)
	{
		// The cast expects every child at that index to be a SerializedIndexList.
		SerializedIndexList indexList = (SerializedIndexList)node.GetChildren()[index];
		if (indexList.GetLevel() == 0)
		{
			base.ApplyItemAt(node, index);
			return;
		}
		IntListStore store = (IntListStore)GetWriter().Context.LookupObject(OperandKind2.Object, indexList.GetLevel(), true).GetTarget();
		// The first index list seen for a store is written to slot 3 only once, while slot 4 is
		// overwritten each time, so slot 3 holds the first list and slot 4 the latest.
		if (store.GetSlot3() == null)
		{
			store.SetSlot3(indexList.GetIndexes());
		}
		store.SetSlot4(indexList.GetIndexes());
	}
	protected override void DisposeAndRemove(List<ResourceBase2> items, int index, bool keep)
	{
		// Kept items move to the else-node list and are disposed at the start of the next
		// BreakLine; either way they leave the list.
		if (keep)
		{
			((FormulaCompiler)GetContext()).GetElseNodes().Add(items[index]);
		}
		else
		{
			items[index].Dispose();
		}
		items.RemoveAt(index);
	}
	protected override void DisposeItem(ResourceBase2 item)
	{
		// While depth is pending, disposal is deferred to the body-node list, which Reset
		// releases.
		if (GetWriter().GetPendingDepth() > 0)
		{
			((FormulaCompiler)GetContext()).GetBodyNodes().Add(item);
			return;
		}
		item.Dispose();
	}
	protected override void Reset()
	{
		ResourceBase2.DisposeAll(((FormulaCompiler)GetContext()).GetBodyNodes());
	}
	protected override void ResetContext()
	{
		if (GetWriter().Context.GetCurrent() != null && GetWriter().Context.IsDirty(DirtyFlag.Metadata))
		{
			GetWriter().Context.Flush();
		}
		base.ResetContext();
	}
	protected override void ApplyItem(SerializedIndexList indexList)
	{
		if (indexList.GetLevel() == 0)
		{
			base.ApplyItem(indexList);
			return;
		}
		IntListStore store = (IntListStore)GetWriter().Context.LookupObject(OperandKind2.Object, indexList.GetLevel(), true).GetTarget();
		// Same first and latest pattern as ApplyItemAt, using slots 1 and 2.
		if (store.GetSlot1() == null)
		{
			store.SetSlot1(indexList.GetIndexes());
		}
		store.SetSlot2(indexList.GetIndexes());
	}
	protected override void RestoreMark()
	{
		if (GetWriter().Context.GetCurrent() != null && GetWriter().Context.IsDirty(DirtyFlag.SignedExtensions))
		{
			GetWriter().Context.Flush();
		}
		base.RestoreMark();
	}
}
