/*
 * Disposable, COM-visible resource that opens an owg with lio options.
 */
using System;
using System.Runtime.InteropServices;
[ComVisible(true)]
[ExtensionKind((ElementKind)3)]
internal interface IScopedResource : IDisposable {
    owg Open(lio options);
}
