/*
 * Exposes one getElementById lookup, bound by CssName to that DOM name and marked BrowserExposed.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface IDocumentLookup
{
	[CssName("getElementById")]
	[xhu]
	ElementRef GetElementById(string elementId);
}
