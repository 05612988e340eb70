/*
 * COM-visible contract to get and set content, plus a separate read-only content info accessor.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ExtensionKind(ElementKind.Interface)]
internal interface IContentHolder
{
	btw GetContent();

	void SetContent(btw content);

	oqf GetContentInfo();
}
