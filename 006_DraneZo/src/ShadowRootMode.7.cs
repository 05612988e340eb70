/*
 * Exposes shadow root modes to script, binding Open and Closed to the strings open and closed.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[BindingName("ShadowRootMode")]
[Attribute2((IAttributeValue2)3)]
internal enum ShadowRootMode
{
    [BindingName("open")]
    Open = 0,
    [BindingName("closed")]
    Closed = 1,
}
