/*
 * Matches a rule from ruleSet at the cursor's current position and runs one path search for each
 * of the rule's records. It advances the caller's position on success and returns false, leaving
 * position unchanged, when no rule applies.
 */
using System.Linq;

internal sealed class GroupMatcher : IReader
{
	private zvt ruleSet;

	private OffsetBase baseOffset;

	private IPathFactory factory;

	private OpenTypeTableKind tableKind;

	internal GroupMatcher(zvt rules, OffsetBase offset, OpenTypeTableKind kind, IPathFactory pathFactory)
	{
		ruleSet = rules;
		baseOffset = offset;
		factory = pathFactory;
		tableKind = kind;
	}

	public bool TryRead(ItemCursor cursor, ref int position)
	{
		// The item at position must pass ruleSet.gqjo().gczz before its class index is looked up.
		if (!ruleSet.gqjo().gczz(cursor.GetCurrentItem().euxc(position).golj()))
		{
			return false;
		}
		int classIndex = ruleSet.gqjp().blmu(cursor.GetCurrentItem().euxc(position).golj());
		ims rule = FindRule(cursor, position, classIndex);
		if (rule == null)
		{
			return false;
		}
		for (int i = 0; i < rule.cegp(); i++)
		{
			int target = position + rule.cegq(i).efnb();
			// A record whose offset lands past the item count aborts the whole match with a
			// BuildException, not a false return.
			if (target > cursor.GetCurrentItem().__n9df4e48d48f4deeb323a9dba())
			{
				throw new BuildException(string.Format(StringTable5.Lookup(-844789307), i, ruleSet.__n66c50a9713a01a8922d97bdf()));
			}
			IStringSearch search = factory.CreatePath(tableKind, rule.cegq(i).efnc());
			if (search == null)
			{
				return false;
			}
			search.Find(cursor, ref target, position + rule.cego());
		}
		// Leaves position on the last item the rule spans. For example, cego() of 3 at position 5
		// gives 7.
		position += rule.cego() - 1;
		return true;
	}

	/// <summary>
	/// Returns the first candidate, in fhnq() order, that olq.duxw accepts starting one item after
	/// position. It returns null when the class has no candidate list.
	/// </summary>
	private ims FindRule(ItemCursor cursor, int position, int classIndex)
	{
		uiy<ims> candidates = ruleSet[classIndex];
		if (candidates == null)
		{
			return null;
		}
		foreach (ims item in candidates.fhnq())
		{
			if (olq.duxw(cursor, position + 1, item.cegt(), ruleSet.gqjp(), true))
			{
				return item;
			}
		}
		return null;
	}
}
