/*
 * Script-facing contract for element-only tree navigation, mapping the first and last element
 * child, the previous and next element sibling, and the child element count to their DOM names.
 */
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IElementNavigation
{
    [mob]
    [DomName("firstElementChild")]
    CodeEntry FirstElementChild2 { get; }

    [mob]
    [DomName("lastElementChild")]
    CodeEntry LastElementChild2 { get; }

    [DomName("previousElementSibling")]
    CodeEntry PreviousElementSibling { get; }

    [DomName("nextElementSibling")]
    CodeEntry NextElementSibling { get; }

    [DomName("childElementCount")]
    int ChildElementCount2 { get; }
}
