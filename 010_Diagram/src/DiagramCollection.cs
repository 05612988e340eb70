/*
 * A Collection of NumberedLabel items that also holds three independent text slots through get/set
 * pairs. At construction it builds a nested CollectionRoot, a ParentContext that links this
 * collection to the given parent and keeps a reference back to the owner.
 */
using System.Diagnostics;

internal class DiagramCollection : Aspose.Diagram.Collection<NumberedLabel>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected ParentContext items2;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected string primaryText;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected string secondaryText;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected string tertiaryText;

	internal DiagramCollection(ParentContext parent)
	{
		// CollectionRoot's base call invokes owner.ResolveStorageKey() while items2 is still
		// unassigned. The base implementation therefore yields null here, and an override sees a
		// half-built object.
		items2 = new DiagramCollection.CollectionRoot(this, parent);
	}

	internal ParentContext GetRoot()
	{
		return items2;
	}

	internal virtual string ResolveStorageKey()
	{
		// Returns the key from items2.wom(), or null until the root context exists.
		return items2 != null ? items2.wom() : null;
	}

	public void RemoveItem(NumberedLabel item)
	{
		InnerList.Remove(item);
	}

	public string GetPrimaryText()
	{
		return primaryText;
	}

	public void SetPrimaryText(string value)
	{
		primaryText = value;
	}

	public string GetSecondaryText()
	{
		return secondaryText;
	}

	public void SetSecondaryText(string value)
	{
		secondaryText = value;
	}

	public string GetTertiaryText()
	{
		return tertiaryText;
	}

	public void SetTertiaryText(string value)
	{
		tertiaryText = value;
	}

	internal sealed class CollectionRoot : ParentContext
	{
		private DiagramCollection owner;

		internal CollectionRoot(DiagramCollection owner, ParentContext parent)
			: base(owner.ResolveStorageKey(), parent)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Builds a root context with no parent.
		/// </summary>
		internal CollectionRoot(DiagramCollection owner)
			: this(owner, (ParentContext)null)
		{
		}
	}
}
