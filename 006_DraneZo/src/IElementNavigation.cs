/// <summary>
/// Lets script move from an element to its first and last child elements and to its previous and
/// next sibling elements, and read how many child elements it has.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Scriptable]
[ApiVersion(ApiVersionKind.Level3)]
interface IElementNavigation
{

    [DomName("firstElementChild")]
    [Optional]
    ContainerElement FirstElementChild2 { get; }

    [DomName("lastElementChild")]
    [Optional]
    ContainerElement LastElementChild2 { get; }

    [DomName("previousElementSibling")]
    ContainerElement PreviousElementSibling { get; }

    [DomName("nextElementSibling")]
    ContainerElement NextElementSibling { get; }

    [DomName("childElementCount")]
    int ChildElementCount2 { get; }
}
