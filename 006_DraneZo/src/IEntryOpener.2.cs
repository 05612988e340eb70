/*
 * Disposable opener that returns an EntryStream for a string name and a bool flag.
 */
using System;

internal interface IEntryOpener : IDisposable
{
    EntryStream OpenEntry(string p0, bool p1);
}
