/*
 * Script-exposed computed-style lookup for a ContainerElement, also an IDocumentHost2.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Exposed]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IStyleComputer : IDocumentHost2
{
    [DomName("getComputedStyle")]
    ICssStyleDeclaration2 GetComputedStyle(ContainerElement element);

    /// <summary>
    /// Both overloads carry the DomName getComputedStyle and differ only by the pseudoElement
    /// string.
    /// </summary>
    [DomName("getComputedStyle")]
    ICssStyleDeclaration2 GetComputedStyle(ContainerElement element, string pseudoElement);
}
