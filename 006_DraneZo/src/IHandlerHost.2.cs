/*
 * Holds a replaceable wmd handler and exposes an rmv sink.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Abstract)]
internal interface IHandlerHost
{
    wmd GetHandler();
    void SetHandler(wmd p0);
    rmv GetSink();
}
