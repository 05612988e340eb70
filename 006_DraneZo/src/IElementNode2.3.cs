/*
 * Script-visible element navigation that adds child-element access: the children collection, the
 * first and last child elements, and the child element count. It also offers selector queries that
 * return either one nullable element or a node list. Only children and the two queries carry
 * serialized names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptObject]
[Provider(ProviderKind.Dom)]
internal interface IElementNode2 : IElementNavigation
{
    [SerialName("children")]
    ElementCollection Children { get; }

    ElementStore FirstElementChild { get; }

    ElementStore LastElementChild { get; }

    int ChildElementCount { get; }

    [SerialName("querySelector")]
    [NullableResult]
    ElementStore QuerySelector(string p0);

    [SerialName("querySelectorAll")]
    NodeList QuerySelectorAll(string p0);
}
