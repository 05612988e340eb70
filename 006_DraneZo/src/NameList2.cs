/*
 * Stores a name, an enabled flag and a list of keys that grows without adding repeats.
 */
using System.Collections.Generic;

internal sealed class NameList2
{
	private string name;

	private bool enabled;

	private IList<string> keys;

	internal string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	internal bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public void AddUniqueKeys(string[] values)
	{
		if (values.Length == 0)
		{
			return;
		}
		// The list is created on the first non-empty call, so until then GetKeys returns null and
		// ClearKeys needs a prior add; the first array is taken whole, repeats included.
		if (keys == null)
		{
			keys = new List<string>(values);
			return;
		}
		foreach (string item in values)
		{
			if (!keys.Contains(item))
			{
				keys.Add(item);
			}
		}
	}

	internal IList<string> GetKeys()
	{
		return keys;
	}

	public void ClearKeys()
	{
		keys.Clear();
	}
}
