/*
 * Lets script get computed styles for an element, optionally for a pseudo-element.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface IWindowStyles : IDocumentProvider4
{
    [Binding("getComputedStyle")]
    ICssStyleDeclaration getComputedStyle(ElementNode element);
    /// <summary>
    /// Both overloads bind to the same script name, so script picks one by its argument count.
    /// </summary>
    [Binding("getComputedStyle")]
    ICssStyleDeclaration getComputedStyle(ElementNode element, string pseudoElement);
}
