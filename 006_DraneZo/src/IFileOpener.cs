/*
 * Disposable opener that opens a path, with a boolean option.
 */
using System;

internal interface IFileOpener : IDisposable
{
    xrh Open(string path, bool flag);
}
