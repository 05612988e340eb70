/*
 * Holds a name and a value plus a Hashtable of properties, which is either new and empty or the
 * one passed in.
 */
using System.Collections;

sealed internal class PropertyBag2
{
	internal Hashtable Properties;

	internal string Name;

	internal string Value;

	internal PropertyBag2(string name, string value)
	{
		Properties = new Hashtable();
		Name = name;
		Value = value;
	}

	internal PropertyBag2(string name, string value, Hashtable properties)
	{
		Properties = properties;
		Name = name;
		Value = value;
	}
}
