/*
 * Script-facing target whose transform is set from a DomMatrix through setTransform.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptInterface]
[Provider(ProviderKind.Internal)]
internal interface ITransformTarget {
    [SerialName("setTransform")]
    void SetTransform(DomMatrix matrix);
}
