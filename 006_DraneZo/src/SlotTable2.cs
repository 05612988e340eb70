/*
 * Keeps up to 11 child resolver nodes, each in a slot chosen from the upper bits of its name code,
 * and remembers the first child flagged IsPrimary. Resolution builds a composite value: every
 * filled slot is asked to resolve, and each result is written into the value's indexed store under
 * that child's masked code. ApplyResult instead writes one value into the entry of every primary
 * slot. FindValue asks the primary child before falling back to the base lookup.
 */
using System;

internal class SlotTable2 : ResolverNode
{
	private ResolverNode primary;
	private ResolverNode[] slots = new ResolverNode[11];

	public SlotTable2(int nameCode)
		: base(nameCode)
	{
	}

	public override void CopyFrom(ResolverNode source)
	{
		SlotTable2 other = null;

		base.CopyFrom(source);

		other = source as SlotTable2;

		if (other != null)
		{
			for (int index = 0; index < 11; index++)
			{
				ResolverNode slot = other.slots[index];

				if (slot != null)
				{
					// Each child is copied as a clone and registered through ThrowUnsupported, so
					// the clone takes this table's flags and is placed in its slot.
					ThrowUnsupported((ResolverNode)slot.Clone());
				}
			}
		}
	}

	public override void ThrowUnsupported(ResolverNode node)
	{
		// The mask -512 clears the child's low 9 flag bits, and the OR then adds this node's
		// flags.
		node.Flags &= -512;
		node.Flags |= Flags;

		slots[SlotIndex(node.GetNameCode())] = node;

		// Only the first IsPrimary child becomes primary; later ones still fill their slots but
		// never replace it.
		if (primary == null)
		{
			if (node.IsPrimary)
			{
				primary = node;
			}
		}
	}

	public override ResolverNode LoadChild(int code)
	{
		return slots[SlotIndex(code)];
	}

	private static int SlotIndex(int code)
	{
		// Drops the low 9 bits and turns the 1-based upper part into a 0-based index: code 1536
		// gives (1536 >> 9) - 1 = 2. Only codes whose upper part is 1 to 11 map to a slot.
		return ((code & -512) >> 9) - 1;
	}

	internal override Value2 FindValue(string name)
	{
		Value2 result = null;

		if (primary != null)
		{
			result = primary.FindValue(name);
		}

		if (result == null)
		{
			result = base.FindValue(name);
		}

		return result;
	}

	public override Value2 GetValue(int code, ParseContext context, bool first, bool second)
	{
		var result = base.GetValue(code, context, first, second);

		// A non-zero code picks one item out of the composite base result through GetItemAt; code
		// 0 returns the whole value.
		if (code != 0 && result != null)
		{
			result = GetItemAt(result, code);
		}

		return result;
	}

	public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node)
	{
		value = primary.ApplyResult(value, context, node);

		if (value != null)
		{
			var result = BuildDefault(context);

			var store = (IIndexedStore)result.GetStore();

			for (int index = 0; index < 11; index++)
			{
				ResolverNode slot = slots[index];

				if (slot != null && slot.IsPrimary)
				{
					store.SetItem(slot.GetNameCode() & -512, value, false);
				}
			}

			return result;
		}

		return null;
	}

	public override Value2 ResolveTarget(ParseContext context)
	{
		if (String.IsNullOrEmpty(TargetName))
		{
			return BuildDefault(context);
		}
		else
		{
			return ResolveTarget(context, TargetName, context.GetTreeNode());
		}
	}

	public override Value2 ResolveTarget(ParseContext context, string name, TreeNodeBase node)
	{
		Value2 result = base.ResolveTarget(context, name, node);

		result = ApplyResult(result, context, node);

		return result;
	}

	public override Value2 ResolveTarget(Value2 target, int code, ParseContext context, string name, TreeNodeBase node)
	{
		if (target == null)
		{
			target = BuildDefault(context);
		}

		ResolverNode child = LoadChild(code);

		if (child != null)
		{
			Value2 resolved = child.ResolveTarget(context, name, node);

			if (resolved != null)
			{
				// Merges the child's result into the target under the masked code; a null from the
				// child leaves the target unchanged.
				return MergeValue(target, code & -512, resolved);
			}
		}

		return target;
	}

	protected Value2 BuildDefault(ParseContext context)
	{
		var result = ResolveSelf();

		var store = (IIndexedStore)result.GetStore();

		for (int index = 0; index < 11; index++)
		{
			ResolverNode slot = slots[index];
			if (slot != null)
			{
				var resolved = slot.ResolveTarget(context);

				// Null results from a slot are stored as well, since only the slot itself is
				// checked for null.
				store.SetItem(slot.GetNameCode() & -512, resolved, true);
			}
		}

		return result;
	}
}
