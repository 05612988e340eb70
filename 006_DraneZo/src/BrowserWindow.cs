/*
 * Exposes a scriptable window interface with two Resolve overloads, both tagged getComputedStyle;
 * the second also takes a pseudo-element name.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.Interface)]
internal interface BrowserWindow : IDocumentHost {
    [Tag("getComputedStyle")]
    ICssStyleDeclaration Resolve(Element6 element);
    [Tag("getComputedStyle")]
    ICssStyleDeclaration Resolve(Element6 element, string pseudoElement);
}
