/*
 * Gets and sets, through COM, an ElementHandle and the DocumentOwner it belongs to.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Public)]
internal interface IDocumentRef
{
    ElementHandle GetElement();
    void SetElement(ElementHandle element);
    DocumentOwner GetOwner();
    void SetOwner(DocumentOwner owner);
}
