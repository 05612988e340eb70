/*
 * Disposable source that opens a document reader for a path, either read-only or not.
 */
using System;

internal interface IStreamOpener : IDisposable
{
    IDocumentReader Open(string path, bool readOnly);
}
