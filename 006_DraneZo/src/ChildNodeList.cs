/// <summary>
/// Style declaration tied to one element: the constructor registers it with the element's state,
/// and GetValueById returns a stored entry, or else resolves the property's initial value for that
/// element and stores it with SetValueById before returning it.
/// </summary>
internal sealed class ChildNodeList : CssStyleDeclaration
{
	private readonly Element6 element;

	public ChildNodeList(Element6 element)
		: base(((DocumentSession2)element.OwnerDocument.Context).GetRenderState())
	{
		this.element = element;
		((IResourceScope)Accessors.GetState(element)).SetNode(this);
	}

	public override CssValue3 GetValueById(int id)
	{
		NodeState entry = FindEntryById(id);
		if (entry != null)
		{
			return entry.GetData();
		}
		PropertyHandlerBase obj = Engine.GetProperty(id);
		CssValue3 value = obj.ResolveValue(element, Engine, TextBoundary.Unknown, this, obj.GetInitialValue(), id);
		SetValueById(id, value, false, true);
		return value;
	}
}
