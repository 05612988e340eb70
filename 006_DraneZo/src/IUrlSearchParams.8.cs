/// <summary>
/// COM-visible list of name-value parameters that enumerates its entries as string arrays and
/// offers script-named append, delete, get, getAll, has, set and sort.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("UrlSearchParams")]
[ComInterfaceType(ComponentPriority.High)]
internal interface IUrlSearchParams:System.Collections.Generic.IEnumerable<string[]>,System.Collections.IEnumerable{
[ScriptName("append")]
void Append(string name,string value);
[ScriptName("delete")]
void Delete(string name);
[ScriptName("get")]
string Get(string name);
/// <summary>
/// GetAll returns every value for a name as a list, while Get returns a single string.
/// </summary>
[ScriptName("getAll")]
System.Collections.Generic.IList<string>GetAll(string name);
[ScriptName("has")]
bool Has(string name);
[ScriptName("set")]
void Set(string name,string value);
[ScriptName("sort")]
void Sort();}
