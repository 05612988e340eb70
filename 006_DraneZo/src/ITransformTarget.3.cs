/*
 * Script-visible target whose setTransform call takes a cyo value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd(oad.InterfaceIsIInspectable)]
[obp]
internal interface ITransformTarget
{
    [fxe("setTransform")]
    void SetTransform(cyo p0);
}
