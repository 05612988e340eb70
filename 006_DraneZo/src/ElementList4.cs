/// <summary>
/// Holds a mutable list of GroupElement2 items and lets an IVisitor5 visit it by passing itself to
/// Visit.
/// </summary>
internal sealed class ElementList4 : IVisitorTarget
{
	private System.Collections.Generic.IList<GroupElement2> items = new System.Collections.Generic.List<GroupElement2>();

	public System.Collections.Generic.IList<GroupElement2> GetItems()
	{
		return this.items;
	}

	public void Accept(IVisitor5 visitor)
	{
		visitor.Visit(this);
	}

	public ElementList4()
	{
	}
}
