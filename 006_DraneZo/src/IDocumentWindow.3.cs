/*
 * Script-visible document host whose defaultView property returns another document host.
 */
using System.Runtime.InteropServices;

[global::System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomAttribute]
[ElementKind((ApiLevel)3)]
internal interface IDocumentWindow : IDocumentHost3 {

[SvgElement("defaultView")]
IDocumentHost3 DefaultView {
get;
}

}
