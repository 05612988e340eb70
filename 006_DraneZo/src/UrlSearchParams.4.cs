/*
 * Script-visible collection of query parameters that enumerates name-value string arrays. Its
 * methods map to append, delete, get, getAll, has, set and sort in script, and because of Append,
 * GetAll can return several values for one name.
 */
using System.Collections;
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("UrlSearchParams")]
[InterfaceVersion(VersionKind.Version3)]
internal interface UrlSearchParams : IEnumerable<string[]>, IEnumerable
{
	[JsName("append")]
	void Append(string name, string value);

	[JsName("delete")]
	void Delete(string name);

	[JsName("get")]
	string Get(string name);

	[JsName("getAll")]
	IList<string> GetAll(string name);

	[JsName("has")]
	bool Has(string name);

	[JsName("set")]
	void Set(string name, string value);

	[JsName("sort")]
	void Sort();
}
