/*
 * Disposable, COM-visible archive contract that opens named entries as streams by mode, optionally
 * with a level, and saves the archive to a stream.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind(VersionLevel.ProviderDefined)]
internal interface IZipArchive : IDisposable
{
    Stream Open(string name, string mode);
    Stream Open(string name, string mode, int level);
    void Save(Stream stream);
}
