/*
 * Named bag of object-keyed entries, set one at a time or as a dictionary.
 */
using System.Collections.Generic;

internal interface IPropertyBag2
{
	string GetName();

	hoy GetDefaults();

	void SetEntries(Dictionary<object, object> entries);

	void SetValue(object key, object value);

	Dictionary<object, object> GetEntries();

	object GetValue(object key);
}
