/*
 * Exposes setTransform to script, taking a DomMatrix.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Bindable]
[ComInterfaceKind(VersionLevel.Level1)]
internal interface ITransformTarget
{
    [JsName("setTransform")]
    void   SetTransform(DomMatrix matrix);
}
