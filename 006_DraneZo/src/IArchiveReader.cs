/*
 * Declares an archive source that can also open a default entry by name.
 */
using System;

interface IArchiveReader : IArchiveSource, IDisposable {
    ArchiveEntry OpenDefault(string name);
}
