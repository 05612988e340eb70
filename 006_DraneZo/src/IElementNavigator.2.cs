/// <summary>
/// Script-visible element navigation giving the first and last element child, the previous and next
/// element sibling, and the child element count. Every member is a read-only property tagged by odl
/// with a camelCase name such as firstElementChild.
/// </summary>
[pmt((kar)3)]
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[ptc]
internal interface IElementNavigator
{
    [odl("firstElementChild")]
    [zrr]
    Node FirstElementChild2 { get; }
    [odl("lastElementChild")]
    [zrr]
    Node LastElementChild2 { get; }
    [odl("previousElementSibling")]
    Node PreviousElementSibling { get; }
    [odl("nextElementSibling")]
    Node NextElementSibling { get; }
    [odl("childElementCount")]
    int ChildElementCount2 { get; }
}
