/*
 * Extends IFileOpener with opening a named entry as an xrh, and is disposable so that callers
 * release it when they are done.
 */
using System;
using DraneZo;

internal interface IEntryOpener : IFileOpener, IDisposable
{
    xrh OpenEntry(string name);
}
