using System.Collections.Generic;

internal class AnnotationWriter : CodeGenerator
{
	internal override ColumnResult Generate(int targetId, int numRecs)
	{
		ExpressionParser4 scope = (ExpressionParser4)this.GetParser();
		this.GetParser().SetStateIndex(targetId);
		StyledElement bdata = scope.GetCurrentInstruction();
		// Secondary nodes kept by MoveItem during an earlier pass are disposed here, before the
		// instruction is examined.
		Node2.DisposeAll(scope.GetSecondaryNodes());
		this.ClearMarkZero();
		if (this.IsComplete(bdata))
			return null;
		int i = this.FindSplitIndex(bdata.GetChildren(), numRecs, this.GetOptions().GetMaxItems());
		// GetRange copies the tail before Truncate runs. That way extra still holds the records
		// cut from bdata.
		System.Collections.Generic.List<Node2> extra = bdata.GetChildren().GetRange(i, bdata.GetChildren().Count - i);
		this.Truncate(bdata, i);
		this.ProcessRemainder(extra, this.GetOptions().GetMode() > 0);
		// An empty tail leaves no current instruction rather than building an element with no
		// children.
		scope.SetCurrentInstruction(extra.Count == 0 ? null : this.GetBuilder().CreateElement(extra, 0, true));
		return this.GetBuilder().CreateResult(bdata.GetChildren(), numRecs, false, this.GetOptions().GetMaxItems());
	}

	protected override void ClearMarkZero()
	{
		// Resets the tracker only when its current change is a MarkZero operation. The base
		// clean-up always runs.
		if (this.GetOptions().ChangeTracker.GetCurrent() != null && this.GetOptions().ChangeTracker.Matches(NibbleOperation.MarkZero))
			this.GetOptions().ChangeTracker.Reset();
		base.ClearMarkZero();
	}

	protected override void WriteItem(BlockNode3 rec, int i)
	{
		ListNode node = (ListNode)rec.GetChildren()[i];
		// Page id 0 goes to the base writer. Other ids only record positions in that page's map.
		if (node.GetPageId() == 0)
		{
			base.WriteItem(rec, i);
			return;
		}
		PageIndexMap map = (PageIndexMap)this.GetOptions().ChangeTracker.GetOrCreate(ChangeKind.Page, node.GetPageId(), true).GetValue();
		// The first position for a page is set once, and the last is overwritten on every call.
		// Together they give a first-to-last range.
		if (map.GetQuaternary() == null)
			map.SetQuaternary(node.GetPosition());
		map.SetQuinary(node.GetPosition());
	}

	protected override void MoveItem(List<Node2> recs, int index, bool keep)
	{
		// Kept records move to the secondary nodes until the next Generate disposes them. The rest
		// are disposed immediately. RemoveAt shifts later records down one index.
		if (keep)
			((ExpressionParser4)this.GetParser()).GetSecondaryNodes().Add(recs[index]);
		else recs[index].Dispose();
		recs.RemoveAt(index);
	}

	protected override void StoreItem(Node2 rec)
	{
		// With mode above 0 the record is retained until ClearStored. Otherwise it is disposed at
		// once.
		if (this.GetOptions().GetMode() > 0)
			((ExpressionParser4)this.GetParser()).GetPrimaryNodes().Add(rec);
		else rec.Dispose();
	}

	protected override void ClearStored()
	{
		Node2.DisposeAll(((ExpressionParser4)this.GetParser()).GetPrimaryNodes());
	}

	protected override void ClearMarkOne()
	{
		if (this.GetOptions().ChangeTracker.GetCurrent() != null && this.GetOptions().ChangeTracker.Matches(NibbleOperation.MarkOne))
			this.GetOptions().ChangeTracker.Reset();
		base.ClearMarkOne();
	}

	protected override void WriteItem(ListNode rec)
	{
		if (rec.GetPageId() == 0)
		{
			base.WriteItem(rec);
			return;
		}
		PageIndexMap map = (PageIndexMap)this.GetOptions().ChangeTracker.GetOrCreate(ChangeKind.Page, rec.GetPageId(), true).GetValue();
		if (map.GetSecondary() == null)
			map.SetSecondary(rec.GetPosition());
		map.SetTertiary(rec.GetPosition());
	}

	protected override void ClearMarkTwo()
	{
		if (this.GetOptions().ChangeTracker.GetCurrent() != null && this.GetOptions().ChangeTracker.Matches(NibbleOperation.MarkTwo))
			this.GetOptions().ChangeTracker.Reset();
		base.ClearMarkTwo();
	}
}
