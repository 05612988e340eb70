/*
 * COM-visible, scriptable provider of the computed CSS style for an HTML element.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.Public)]
internal interface IWindowStyleProvider : IDocumentHolder
{
    [ScriptName("getComputedStyle")]
    ICssStyleDeclaration GetComputedStyle(HtmlElement element);

    /// <summary>
    /// Both overloads map to getComputedStyle, and this one also takes a pseudo-element name.
    /// </summary>
    [ScriptName("getComputedStyle")]
    ICssStyleDeclaration GetComputedStyle(HtmlElement element, string pseudoElement);
}
