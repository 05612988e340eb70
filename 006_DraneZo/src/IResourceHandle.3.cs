/*
 * Disposable, COM-visible handle that reports its ResourceType; dispose it when done.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Shared)]
internal interface IResourceHandle : IDisposable {
    ResourceType Type {
        get;
    }
}
