/*
 * Script-facing element navigation with first and last child, previous and next sibling and child
 * count, each mapped to its DOM name by JsName.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IElementNavigation
{
    /// <summary>
    /// Both first and last child carry JsIgnore alongside JsName, which the sibling and count
    /// members do not.
    /// </summary>
    [JsName("firstElementChild")]
    [JsIgnore]
    Element4     FirstElementChild { get; }
    [JsName("lastElementChild")]
    [JsIgnore]
    Element4     LastElementChild { get; }
    [JsName("previousElementSibling")]
    Element4     PreviousElementSibling { get; }
    [JsName("nextElementSibling")]
    Element4     NextElementSibling { get; }
    [JsName("childElementCount")]
    int     ChildElementCount { get; }

}
