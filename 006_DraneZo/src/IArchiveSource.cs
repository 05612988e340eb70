/*
 * Exposes a disposable element set whose ArchiveItem list can be replaced, along with an
 * ArchiveReader and settable Filter options.
 */
using System;

internal interface IArchiveSource : IElementSet, IDocumentNode2, System.IDisposable
{
    System.Collections.Generic.List<ArchiveItem> GetEntries();
    void SetEntries(System.Collections.Generic.List<ArchiveItem> entries);
    ArchiveReader GetReader();
    Filter GetOptions();
    void SetOptions(Filter options);
}
