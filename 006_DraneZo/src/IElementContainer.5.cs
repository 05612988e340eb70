/*
 * COM-visible element container exposing its children, its first and last element child, and the
 * child element count. Its CSS selector queries return either a single element or a list.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[nic]
[ExtensionKind(ElementKind.Interface)]
internal interface IElementContainer : IElementNavigation
{
	[ElementName("children")]
	aacf Children { get; }

	IElement FirstElementChild { get; }

	IElement LastElementChild { get; }

	int ChildElementCount { get; }

	[ElementName("querySelector")]
	[yuu]
	IElement QuerySelector(string selectors);

	[ElementName("querySelectorAll")]
	lor QuerySelectorAll(string selectors);
}
