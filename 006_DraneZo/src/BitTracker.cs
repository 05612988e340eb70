/*
 * Records a one-way set flag for each item of a TextLineGroup, indexed from zero.
 */
using System.Runtime.CompilerServices;
using System.Security;

internal sealed class BitTracker
{
	private int count;

	private bool[] flags;

	private TextLineGroup owner;

	internal BitTracker(TextLineGroup group)
	{
		owner = group;
		// The size is fixed here, so items added to the group later have no flag, and their
		// indexes fall outside the array.
		count = group.GetItemCount();
		flags = new bool[count];
		for (int num = 0; num < count; num++)
		{
			flags[num] = false;
		}
	}

	internal TextLineGroup GetOwner()
	{
		return owner;
	}

	internal bool IsSet(int index)
	{
		CheckIndex(index);
		return flags[index];
	}

	internal void MarkSet(int index)
	{
		CheckIndex(index);
		flags[index] = true;
	}

	private void CheckIndex(int index)
	{
	}
}
