/*
 * Script-visible getComputedStyle for a window, taking an element alone or an element plus a
 * pseudo-element name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[yov]
[Provider(ProviderKind.Script)]
internal interface IWindowStyles : IDocumentHolder
{
	[SerialName("getComputedStyle")]
	CssStyleDeclaration2 GetComputedStyle(ElementStore element);

	[SerialName("getComputedStyle")]
	CssStyleDeclaration2 GetComputedStyle(ElementStore element, string pseudoElement);
}
