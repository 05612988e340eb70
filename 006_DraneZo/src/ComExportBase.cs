/*
 * COM-visible abstract layer that makes Dispatch abstract again, so every concrete subclass must
 * handle ComMessage itself.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.Restricted)]
abstract class ComExportBase : ComExportRoot
{
    public abstract override void Dispatch(ComMessage message);
}
