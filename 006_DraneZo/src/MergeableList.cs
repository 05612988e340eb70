/// <summary>
/// Item list that is never locked and accepts another list unless that list is locked or this one
/// was sealed; the single-argument Merge always refuses.
/// </summary>
internal class MergeableList : ItemList3
{
	private bool isSealed;

	public override bool IsLocked()
	{
		return false;
	}

	public override bool CanAppend(ItemList3 other)
	{
		if (other.IsLocked())
		{
			return false;
		}
		return !isSealed;
	}

	public override bool Merge(ItemList3 other)
	{
		return false;
	}

	public override bool Merge(ItemList3 other, bool useDefaultLimit, EditGroup group)
	{
		if (!CanAppend(other))
		{
			return false;
		}
		// Under the default limit the group is always added; otherwise it is added with limit 0,
		// and only when the owner is non-empty.
		if (useDefaultLimit)
		{
			group.SetLimit(ElementBase2.DefaultLimit);
			Add((IShapeLayer)group);
		}
		else if (!GetOwner().IsEmpty())
		{
			group.SetLimit(0);
			Add((IShapeLayer)group);
		}
		foreach (IShapeLayer item in other)
		{
			Add(item);
		}
		return true;
	}

	public override ItemList3 Seal()
	{
		isSealed = true;
		return this;
	}
}
