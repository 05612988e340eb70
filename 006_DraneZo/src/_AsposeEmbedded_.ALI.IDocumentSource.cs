/*
 * A disposable stream opener that also opens a FileEntry for a path.
 */
using System;

internal interface IDocumentSource : IStreamOpener, IDisposable
{
    FileEntry Open(string path);
}
