/*
 * Looks up a named value by group and name, or lists all values.
 */
using System.Collections.Generic;

internal interface INamedValueStore
{
	NamedValue GetValueByName(string group, string name);

	IList<NamedValue> GetAllValues();
}
