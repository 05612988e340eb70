/*
 * Extends IDocumentHolder with a read-only defaultView property, itself an IDocumentHolder,
 * exposed to script under that DomName.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess((AccessFlags)3)]
internal interface IDefaultViewHolder : IDocumentHolder
{
    [DomName("defaultView")]
    IDocumentHolder DefaultView
    {
        get;
    }
}
