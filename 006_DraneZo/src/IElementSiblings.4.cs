/*
 * Script-exposed, COM-visible wrapper interface that gives read-only previous and next element
 * siblings as ElementNode values.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[ComVisibleWrapper]
[Attribute2(IAttributeValue2.InterfaceIsIInspectable)]
internal interface IElementSiblings
{
    [BindingName("previousElementSibling")]
    ElementNode PreviousElementSibling { get; }

    [BindingName("nextElementSibling")]
    ElementNode NextElementSibling { get; }
}
