/*
 * Script-visible host exposing its style sheet collection under the tag "styleSheets".
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.Object)]
internal interface IStyleSheetHost
{
	[Tag("styleSheets")]
	IStyleSheetCollection StyleSheets2 { get; }
}
