/*
 * Holds a name, an index, a GUID and two item collections, plus a RootScope that gives both
 * collections their parent context. IsEmpty is true only when every value is at its default and
 * both collections have no items.
 */
using System;

internal sealed class NamedItemContainer
{
	private ParentContext root;
	private string name;
	private int index;
	private Guid identifier;
	private RecordTypeNameRecord primaryItems;
	private TextRecord5 secondaryItems;

	internal NamedItemContainer(ParentContext parent)
	{
		// root must be created before the collections, because both are built with GetRoot().
		root = new RootScope(this, parent);
		primaryItems = new RecordTypeNameRecord(GetRoot());
		secondaryItems = new TextRecord5(GetRoot());
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public Guid GetIdentifier()
	{
		return identifier;
	}

	public void SetIdentifier(Guid value)
	{
		identifier = value;
	}

	public DiagramCollection GetPrimaryItems()
	{
		return primaryItems;
	}

	public DiagramCollection GetSecondaryItems()
	{
		return secondaryItems;
	}

	internal bool IsEmpty()
	{
		return name == null
			   && index == 0
			   && identifier == Guid.Empty
			   && primaryItems.Count == 0
			   && secondaryItems.Count == 0;
	}

	internal ParentContext GetRoot()
	{
		return root;
	}

	internal string GetDefaultName()
	{
		return pt.GetString2(-231282147);
	}

	/// <summary>
	/// A ParentContext named by the container's GetDefaultName() that keeps a reference to the
	/// container. The one-argument constructor passes a null parent.
	/// </summary>
	internal sealed class RootScope : ParentContext
	{
		private NamedItemContainer owner;

		internal RootScope(NamedItemContainer outer, ParentContext parent)
			: base(outer.GetDefaultName(), parent)
		{
			owner = outer;
		}

		internal RootScope(NamedItemContainer outer) : this(outer, null)
		{}
	}
}
