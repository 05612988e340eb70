/*
 * Named bag of object-keyed entries that can be set one at a time or replaced as a whole
 * dictionary.
 */
using System.Collections.Generic;

internal interface IPropertyBag2
{
	string GetName();
	DocumentContext2 GetRoot();
	void SetProperties(Dictionary<object, object> properties);
	void SetEntry(object key, object value);
	Dictionary<object, object> GetProperties();
	object GetEntry(object key);
}
