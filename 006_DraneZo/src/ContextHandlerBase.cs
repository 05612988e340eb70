/*
 * COM-visible abstract base that redeclares an inherited method as abstract, so every concrete
 * subclass must implement it.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Restricted)]
internal abstract class ContextHandlerBase : isb
{
    public abstract override void __nfbde61261ccdeee1552f5377(isa context);
}
