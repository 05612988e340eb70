/*
 * Script-visible list of query parameters that can be enumerated as string arrays, with append,
 * delete, get, getAll, has, set and sort under those script names. Because Append can store the
 * same name more than once, Get returns a single string while GetAll returns a list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("UrlSearchParams")]
[Flags2(DispatchKind.All)]
internal interface IUrlSearchParams : IEnumerable<string[]>, IEnumerable
{
    [ScriptName("append")]
    void Append(string name, string value);

    [ScriptName("delete")]
    void Delete(string name);

    [ScriptName("get")]
    string Get(string name);

    [ScriptName("getAll")]
    IList<string> GetAll(string name);

    [ScriptName("has")]
    bool Has(string name);

    [ScriptName("set")]
    void Set(string name, string value);

    [ScriptName("sort")]
    void Sort();
}
