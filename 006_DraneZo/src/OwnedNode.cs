/*
 * A node that carries an owner; it is equal to another node only when the base match succeeds and
 * both point to the same non-null owner.
 */
using System.Runtime.CompilerServices;

internal sealed class OwnedNode : NodeBase
{
	private OwnerInfo owner;

	internal OwnedNode(NodeNature nature, OwnerInfo type)
		: base(NodeCategory.Default, nature)
	{
		owner = type;
	}

	internal OwnedNode(NodeNature nature, OwnerInfo type, byte count)
		: base(NodeCategory.Default, nature, count)
	{
		owner = type;
	}

	internal OwnerInfo GetOwner()
	{
		return owner;
	}

	internal void SetOwner(OwnerInfo value)
	{
		owner = value;
	}

	[SpecialName]
	internal override bool IsDefault()
	{
		// Compared with ==, not by value.
		return owner == OwnerInfo.Default;
	}

	internal override void Clear()
	{
		// Leaves owner null, after which Matches returns false for every item.
		owner = null;
	}

	internal override bool Matches(NodeBase item, bool strict = true)
	{
		if (!base.Matches(item, strict))
		{
			return false;
		}
		if (owner == null)
		{
			return false;
		}
		return (item is OwnedNode other) && owner == other.owner;
	}
}
