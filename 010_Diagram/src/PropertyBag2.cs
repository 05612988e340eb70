/*
 * Wraps a string-to-string dictionary that is supplied from outside. GetProperty returns the value
 * for a key, or null when the key is absent. The dictionary starts unset, so lookups need
 * SetProperties to have been called first.
 */
using System.Collections.Generic;

internal sealed class PropertyBag2
{
	private System.Collections.Generic.Dictionary<string, string> properties;

	public PropertyBag2()
	{
	}

	public System.Collections.Generic.Dictionary<string, string> GetProperties()
	{
		return this.properties;
	}

	public void SetProperties(System.Collections.Generic.Dictionary<string, string> properties)
	{
		this.properties = properties;
	}

	public string GetProperty(string name)
	{
		if (this.GetProperties().ContainsKey(name))
		{
			return this.GetProperties()[name];
		}
		return null;
	}
}
