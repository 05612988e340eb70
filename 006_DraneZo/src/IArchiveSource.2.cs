/*
 * Declares a disposable source that opens archive entries by name, with a create flag.
 */
using System;

interface IArchiveSource : IDisposable {
    ArchiveEntry OpenEntry(string name, bool create);
}
