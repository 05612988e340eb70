/*
 * COM-visible DOM view of an element's neighbours, giving the previous and next element siblings
 * under their script names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomAttribute]
[DefinitionAttribute]
[ComponentVersion(AttributeTarget.Level3)]
interface INodeSiblings {
    [ApiName("previousElementSibling")]
    Element2 PreviousElementSibling { get; }

    [ApiName("nextElementSibling")]
    Element2 NextElementSibling { get; }
}
