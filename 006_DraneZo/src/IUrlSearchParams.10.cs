/*
 * COM-visible query-parameter collection, published to script as UrlSearchParams, with append,
 * delete, get, getAll, has, set and sort. Enumerating it yields string arrays.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementMarker]
[ElementName("UrlSearchParams")]
[ExtensionKind(ElementKind.Interface)]
internal interface IUrlSearchParams : IEnumerable<string[]>, IEnumerable
{
	[ElementName("append")]
	void Append(string name, string value);

	[ElementName("delete")]
	void Delete(string name);

	[ElementName("get")]
	string Get(string name);

	/// <summary>
	/// Returns a list of strings for the name, whereas Get returns a single string.
	/// </summary>
	[ElementName("getAll")]
	IList<string> GetAll(string name);

	[ElementName("has")]
	bool Has(string name);

	[ElementName("set")]
	void Set(string name, string value);

	[ElementName("sort")]
	void Sort();
}
