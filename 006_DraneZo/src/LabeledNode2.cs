/// <summary>
/// Abstract visitor node that stores a label string and an element scope; it reports having a label
/// only once one is set, is always enabled, and subclasses supply equality and Visit.
/// </summary>
internal abstract class LabeledNode2 : IVisitor4
{
	private string label;

	private ElementScope scope;

	public abstract bool Equals(LabeledNode2 p0);

	public abstract void Visit(ITextEmitter p0);

	public void SetLabel(string value)
	{
		label = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetScope(ElementScope value)
	{
		scope = value;
	}

	public ElementScope GetScope()
	{
		return scope;
	}

	public bool HasLabel()
	{
		return label != null;
	}

	public bool IsEnabled()
	{
		return true;
	}

	public virtual string GetDescription()
	{
		return null;
	}
}
