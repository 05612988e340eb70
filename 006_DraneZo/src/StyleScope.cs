/// <summary>
/// Holds the mutable state of a named scope: an owner, an optional priority, a
/// string-to-integer-list index and a public Handlers map. The constructor sets owner and priority
/// to null and both maps to empty, so they are non-null unless replaced.
/// </summary>
internal sealed class StyleScope
{
	private string name;

	private IPropertySet owner;

	private int? priority;

	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> index;

	/// <summary>
	/// Tuple keys compare by their components, so the same set and value pair always finds the same
	/// action.
	/// </summary>
	public System.Collections.Generic.Dictionary<System.Tuple<IPropertySet, CssValue3>, System.Action> Handlers;

	public StyleScope(string name)
	{
		SetName(name);
		SetOwner(null);
		Handlers = new System.Collections.Generic.Dictionary<System.Tuple<IPropertySet, CssValue3>, System.Action>();
		// Null means that no priority has been set.
		SetPriority(null);
		SetIndex(new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>());
	}

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal IPropertySet GetOwner()
	{
		return owner;
	}

	internal void SetOwner(IPropertySet value)
	{
		owner = value;
	}

	internal int? GetPriority()
	{
		return priority;
	}

	internal void SetPriority(int? value)
	{
		priority = value;
	}

	internal System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> GetIndex()
	{
		return index;
	}

	internal void SetIndex(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> value)
	{
		index = value;
	}
}
