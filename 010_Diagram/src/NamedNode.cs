/// <summary>
/// Mutable name and value pair with a StreamSource parent and an enabled flag. The constructor sets
/// only the name and value, so the parent starts null and enabled starts false; no setter checks
/// its argument.
/// </summary>
internal sealed class NamedNode
{
	private string name;
	private string value;
	private StreamSource parent;
	private bool enabled;
	internal NamedNode(string name, string value)
	{
			this.name = name;
			this.value = value;
	}

	internal string GetName()
	{
			return name;
	}

	internal void SetName(string newName)
	{
			name = newName;
	}
	internal string GetValue()
	{
			return value;
	}

	internal void SetValue(string newValue)
	{
			value = newValue;
	}
	internal StreamSource GetParent()
	{
			return parent;
	}

	internal void SetParent(StreamSource newParent)
	{
			parent = newParent;
	}
	internal bool GetEnabled()
	{
			return enabled;
	}

	internal void SetEnabled(bool newEnabled)
	{
			enabled = newEnabled;
	}
}
