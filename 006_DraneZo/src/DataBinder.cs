/// <summary>
/// Keeps a host and lazily created RunProperties; SetParent stores the host, then styles those
/// properties from the host's registry.
/// </summary>
internal class DataBinder : IDocumentNode2
{
	private ComponentHost3 parent;

	private RunProperties owner;

	public virtual void SetParent(ComponentHost3 value)
	{
		parent = value;
		GetOwner().SetStyle(value.GetRegistry().enii());
	}

	public ComponentHost3 GetParent()
	{
		return parent;
	}

	public RunProperties GetOwner()
	{
		if (owner == null)
		{
			owner = new RunProperties();
		}
		return owner;
	}
}
