/*
 * Script-visible element traversal: first and last element child, previous and next element
 * sibling, and child element count, each read-only under its Tag name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.Dom)]
internal interface IElementTraversal
{
    /// <summary>
    /// Of these members, only the first and last child carry Exposed.
    /// </summary>
    [Tag("firstElementChild")]
    [Exposed]
    Element6 FirstElementChild2 { get; }

    [Tag("lastElementChild")]
    [Exposed]
    Element6 LastElementChild2 { get; }

    [Tag("previousElementSibling")]
    Element6 PreviousElementSibling2 { get; }

    [Tag("nextElementSibling")]
    Element6 NextElementSibling2 { get; }

    [Tag("childElementCount")]
    int ChildElementCount2 { get; }
}
