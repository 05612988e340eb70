using System.Collections.Generic;

/// <summary>
/// Holds a list of elements.
/// </summary>
/// <seealso cref="TypeNode" />
[System.Serializable]
internal sealed class ItemListState : TypeNode
{
	private System.Collections.Generic.List<ElementBase5> items;

	/// <summary>
	/// Initializes a new <see cref="ItemListState"/> instance.
	/// </summary>
	public ItemListState()
	{
		this.SetItems(new System.Collections.Generic.List<ElementBase5>());
	}

	/// <summary>
	/// Gets the list of elements.
	/// </summary>
	/// <returns>The list of <see cref="ElementBase5"/> objects.</returns>
	public System.Collections.Generic.List<ElementBase5> GetItems()
	{
		return this.items;
	}

	/// <summary>
	/// Sets the list of elements.
	/// </summary>
	/// <param name="value">The list of <see cref="ElementBase5"/> objects.</param>
	public void SetItems(System.Collections.Generic.List<ElementBase5> value)
	{
		this.items = value;
	}
	
	/// <summary>
	/// Passes this instance to the specified visitor.
	/// </summary>
	/// <param name="visitor">The visitor that receives this instance.</param>
	[System.Diagnostics.DebuggerStepThrough]
	public override void Accept(IElementVisitor visitor)
	{
		visitor.VisitArgumentList(this);
	}
}
