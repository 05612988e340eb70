/*
 * Script-visible contract, named UrlSearchParams for scripts, for name and value parameters with
 * append, delete, get, getAll, has, set and sort. Each member is mapped to its script name by a
 * ScriptName attribute.
 */
using DraneZo;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptObject]
[ScriptName("UrlSearchParams")]
[ScriptAccess(ScriptAccessKind.ReadWrite)]
interface IUrlSearchParams : System.Collections.Generic.IEnumerable<string[]>, System.Collections.IEnumerable {
    [ScriptName("append")]
    void Append(string name, string value);

    [ScriptName("delete")]
    void Delete(string name);

    /// <summary>
    /// The return type is nullable, so callers must handle a missing value.
    /// </summary>
    [ScriptName("get")]
    string? Get(string name);

    [ScriptName("getAll")]
    System.Collections.Generic.IList<string> GetAll(string name);

    [ScriptName("has")]
    bool Has(string name);

    [ScriptName("set")]
    void Set(string name, string value);

    [ScriptName("sort")]
    void Sort();
}
