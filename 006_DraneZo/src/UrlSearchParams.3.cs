/*
 * Script-visible set of query parameters whose bindings use the standard URLSearchParams method
 * names: append, delete, get, getAll, has, set and sort. Values are looked up by name, and
 * enumeration yields string arrays.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementAttribute]
[BindingName("UrlSearchParams")]
[ComPolicy(CompatibilityMode.Both)]
internal interface UrlSearchParams : IEnumerable<string[]>, IEnumerable
{
	[BindingName("append")]
	void Append(string name, string value);

	[BindingName("delete")]
	void Delete(string name);

	[BindingName("get")]
	string Get(string name);

	/// <summary>
	/// Returns a list for the name, while Get returns a single string.
	/// </summary>
	[BindingName("getAll")]
	IList<string> GetAll(string name);

	[BindingName("has")]
	bool Has(string name);

	[BindingName("set")]
	void Set(string name, string value);

	[BindingName("sort")]
	void Sort();
}
