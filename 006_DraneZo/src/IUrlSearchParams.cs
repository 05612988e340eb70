/// <summary>
/// Script-visible UrlSearchParams holding name-value parameters that can be enumerated as string
/// arrays. Each member carries the DOM name it is exposed under. Get returns one string for a name,
/// while getAll returns a list of strings, so a name may hold several values.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

[Exposed]

[DomName("UrlSearchParams")]

[ApiVersion(ApiVersionKind.Level3)]

internal interface IUrlSearchParams : System.Collections.Generic.IEnumerable<string[]>, System.Collections.IEnumerable

{
	[DomName("append")]

	void Append(string name, string value);

	[DomName("delete")]

	void Delete(string name);

	[DomName("get")]

	string Get(string name);

	[DomName("getAll")]

	System.Collections.Generic.IList<string> GetAll(string name);

	[DomName("has")]

	bool Has(string name);

	[DomName("set")]

	void Set(string name, string value);

	[DomName("sort")]

	void Sort();

}
