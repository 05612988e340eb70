/*
 * Exposes to script, under the name ownerElement, the element that owns an attribute node.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.All)]
internal interface IAttributeNode {
    [ScriptName("ownerElement")]
    HtmlElement OwnerElement {
        get;
    }
}
