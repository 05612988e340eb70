/*
 * COM-visible name-value list contract that enumerates string arrays, with append, delete, get,
 * getAll, has, set and sort exposed under lowercase script names. Get returns a single string,
 * while GetAll returns an IList of strings.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

[ComVisible(true)]
[vgw]
[fxe("UrlSearchParams")]
[jcd(oad.Level3)]
internal interface IUrlSearchParams : IEnumerable<string[]>
{
    [fxe("append")]
    void Append(string p0, string p1);
    [fxe("delete")]
    void Delete(string p0);
    [fxe("get")]
    string Get(string p0);
    [fxe("getAll")]
    IList<string> GetAll(string p0);
    [fxe("has")]
    bool Has(string p0);
    [fxe("set")]
    void Set(string p0, string p1);
    [fxe("sort")]
    void Sort();
}
