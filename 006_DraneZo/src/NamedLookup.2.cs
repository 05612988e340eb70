/*
 * Names a lookup pair with a label. The base constructor runs first. A null name throws before
 * label is checked, and a null label then throws its own ArgumentNullException.
 */
using System;

internal sealed class NamedLookup : xtl
{
	private string name;

	private string label;

	public NamedLookup(string name, string label, tmw first, tmw second)
		: base(first, second)
	{
		if (name != null)
		{
			SetName(name);
			if (label != null)
			{
				SetLabel(label);
				return;
			}
			throw new ArgumentNullException(StringTable.amnu(-292123057));
		}
		throw new ArgumentNullException(StringTable.amnu(-292123084));
	}

	internal string GetName()
	{
		return name;
	}

	private void SetName(string value)
	{
		name = value;
	}

	internal string GetLabel()
	{
		return label;
	}

	private void SetLabel(string value)
	{
		label = value;
	}
}
