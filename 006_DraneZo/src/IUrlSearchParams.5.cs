/*
 * Script-exposed URL query parameters, enumerable as string arrays, following the URLSearchParams
 * methods.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("UrlSearchParams")]
[Binding(DomVersion.Level3)]
internal interface IUrlSearchParams : IEnumerable<string[]>, IEnumerable
{
    /// <summary>
    /// Adds a pair and keeps any earlier pairs with the same name.
    /// </summary>
    [CssName("append")]
    void Append(string name, string value);

    [CssName("delete")]
    void Delete(string name);

    /// <summary>
    /// Returns only the first value for name; GetAll returns every one.
    /// </summary>
    [CssName("get")]
    string Get(string name);

    [CssName("getAll")]
    IList<string> GetAll(string name);

    [CssName("has")]
    bool Has(string name);

    /// <summary>
    /// Leaves a single pair for name, replacing all earlier ones.
    /// </summary>
    [CssName("set")]
    void Set(string name, string value);

    [CssName("sort")]
    void Sort();
}
