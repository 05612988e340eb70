/*
 * COM-visible enum with Open at 0 and Closed at 1, serialized as open and closed.
 */
using System.Runtime.InteropServices;

[SerialName("ShadowRootMode")]
[Provider((ProviderKind)3)]
[Exclude]
[ComVisible(true)]
internal enum ShadowRootMode
{
    [SerialName("open")]
    Open = 0,
    [SerialName("closed")]
    Closed = 1
}
