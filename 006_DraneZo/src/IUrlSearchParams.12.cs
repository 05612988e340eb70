/*
 * Script-visible list of name-value parameters that can be enumerated as string arrays. append
 * adds a value without removing existing ones, whereas set replaces them. get returns one value
 * and getAll returns every value for a name. has tests for a name, delete removes it and sort
 * reorders the entries.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("UrlSearchParams")]
[ComVisible((CompatibilityLevel)3)]
internal interface IUrlSearchParams : IEnumerable<string[]>, System.Collections.IEnumerable
{
	[DomName("append")]
	void Append(string name, string value);

	[DomName("delete")]
	void Delete(string name);

	[DomName("get")]
	string Get(string name);

	[DomName("getAll")]
	IList<string> GetAll(string name);

	[DomName("has")]
	bool Has(string name);

	[DomName("set")]
	void Set(string name, string value);

	[DomName("sort")]
	void Sort();
}
