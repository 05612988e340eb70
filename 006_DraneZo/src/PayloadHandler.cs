/*
 * COM-visible base that decides whether it can handle a resource loader and creates a
 * ResourceHandler for it.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level1)]
internal abstract class PayloadHandler
{
    public abstract bool CanHandle(IResourceLoader3 loader);

    public abstract ResourceHandler CreateHandler(IResourceLoader3 loader);
}
