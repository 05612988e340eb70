/*
 * Exposes a styleSheets list, bound to that DOM name and marked BrowserExposed.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface IStyleSheetContainer
{
	[CssName("styleSheets")]
	IStyleSheetList StyleSheets { get; }
}
