/*
 * COM-visible contract reporting a host's URL pair, its file context and whether it is attached.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Internal)]
internal interface IContentHost {
    IUrlPair GetHost();
    IFileInfo GetContext();
    bool IsAttached();
}
