/*
 * DOM-bound, browser-exposed accessor whose defaultView returns another document accessor.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface IDocumentWindow : IDocumentAccessor
{
  [CssName("defaultView")]
  IDocumentAccessor DefaultView { get; }
}
