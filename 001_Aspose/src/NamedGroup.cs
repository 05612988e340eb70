/// <summary>
/// Holds a name, which stays null until SetName is called, and a public list of child items that
/// starts empty.
/// </summary>
internal sealed class NamedGroup
{
	public System.Collections.Generic.List<ChildItem2> Items = new System.Collections.Generic.List<ChildItem2>();

	private string name;

	public NamedGroup()
	{
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}
}
