/*
 * Host-visible node that exposes its style and parent and reports whether it is the root.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Flags2(DispatchKind.Host)]
internal interface IStyledNode {
    xxn GetStyle();
    IResourceInfo2 GetParent();
    bool IsRoot();
}
