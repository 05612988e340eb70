/*
 * Script-visible contract, in window and worker contexts, for a set of named string parameters
 * that can hold repeated names; enumeration yields string arrays.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[global::ComVisibleAttribute]
[CssName("UrlSearchParams")]
[JsAccess(JsExposureKind.Window | JsExposureKind.Worker)]
internal interface IUrlSearchParams : IEnumerable<string[]>
{
    [CssName("append")]
    void Append(string p0, string p1);

    [CssName("delete")]
    void Delete(string p0);

    [CssName("get")]
    string Get(string p0);

    /// <summary>
    /// Returns a list for one name, whereas Get returns a single string.
    /// </summary>
    [CssName("getAll")]
    IList<string> GetAll(string p0);

    [CssName("has")]
    bool Has(string p0);

    [CssName("set")]
    void Set(string p0, string p1);

    [CssName("sort")]
    void Sort();
}
