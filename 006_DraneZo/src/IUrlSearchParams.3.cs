/*
 * Script-facing query parameter list, enumerable as string arrays, with append, delete, get,
 * getAll, has, set and sort, named as in the web URLSearchParams API.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[JsName("UrlSearchParams")]
[ComInterfaceKind(VersionLevel.Level1 | VersionLevel.Level2)]
internal interface IUrlSearchParams : IEnumerable<string[]>, IEnumerable
{
	[JsName("append")]
	void Append(string name, string value);

	[JsName("delete")]
	void Delete(string name);

	[JsName("get")]
	string Get(string name);

	/// <summary>
	/// GetAll returns a list because a name may occur more than once, while Get returns a single
	/// string.
	/// </summary>
	[JsName("getAll")]
	IList<string> GetAll(string name);

	[JsName("has")]
	bool Has(string name);

	[JsName("set")]
	void Set(string name, string value);

	[JsName("sort")]
	void Sort();
}
