/*
 * A COM-visible window base that exposes another window base as defaultView.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomAttribute]
[DefinitionAttribute]
[ComponentVersion(AttributeTarget.Level3)]
interface IDocumentWindow : IWindowBase {
    [ApiName("defaultView")]
    IWindowBase DefaultView { get; }
}
