/*
 * Exposes a resolved content value to the COM host through a read-only property.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Flags2(DispatchKind.Host)]
internal interface IContentHolder {

    Resolved Content {
        get;
    }
}
