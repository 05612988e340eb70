/*
 * Disposable, COM-visible provider that opens a StoreReference for a FileReference.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IStreamProvider : IDisposable
{
    StoreReference     Open(FileReference file);
}
