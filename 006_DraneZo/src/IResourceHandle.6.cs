/*
 * Disposable handle that answers a QueryRequest with a ResourceResponse through Open.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IResourceHandle : IDisposable
{
    ResourceResponse Open(QueryRequest request);
}
