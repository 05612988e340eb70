/*
 * Script-visible host exposing its document view under the tag "document".
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.Object)]
internal interface IDocumentHost
{
	[Tag("document")]
	IDocumentView Document3 { get; }
}
