/// <summary>
/// Hook overrides for ics. ResetCounter sets the qmc counter to 0. For Primary items, the two
/// counts are raised by lookups keyed on the item's drzf and drzg, and other kinds come back
/// unchanged. For Primary with a non-zero counter, ApplyCountAdjustment sets the counter to
/// vji.fjwv of its value with -1000 and 1000, then recomputes the item as Special. Only Composite
/// nodes of kind Special reach HandleSpecial, which is empty, and the block and item hooks do
/// nothing.
/// </summary>
internal sealed class ReferenceTracker : ics
{
	protected override void ResetCounter()
	{
		((qmc)ftas()).egab(0);
	}

	protected override int[] __nd1d958ef4d29327995deda3a(nwp item, int first, int second, esu kind)
	{
		switch (kind)
		{
		case esu.Primary:
			first += ftat().gfbs().bmgy(item.drzf, (byte)item.drzg);
			second += ftat().gfbs().bmgz(item.drzf, (byte)item.drzg);
			break;
		case esu.Special:
			break;
		}
		return new int[2] { first, second };
	}

	protected override void __n9921f463c38bacb607771971(bmk block)
	{
	}

	protected override void OnBlockEnded(bmk block)
	{
	}

	protected override void OnItemVisited(uit item)
	{
	}

	private void HandleSpecial(xck node, esu kind)
	{
	}

	protected override void OnEventSpecial(xck node, esu kind)
	{
		if (kind == esu.Special)
		{
			HandleSpecial(node, kind);
		}
	}

	protected override void ProcessNode(xck node, esu kind)
	{
		if (node.fujo() == wtz.Composite)
		{
			OnEventSpecial(node, kind);
		}
	}

	protected override ifl ApplyCountAdjustment(ifl item, int index, esu kind)
	{
		qmc counter = (qmc)ftas();
		if (kind != esu.Primary || counter.egaa() == 0)
		{
			return item;
		}
		counter.egab(vji.fjwv(counter.egaa(), -1000, 1000));
		return ftav(item.cjxc(), index, esu.Special);
	}
}
