/*
 * Disposable, script-visible runner that opens a query and returns the result object.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.All)]
internal interface IQueryRunner : IDisposable
{
    wee Open(dpi query);
}
