/*
 * Declares a COM-visible pattern whose transform is set from a DOM matrix, with the Binding name
 * setTransform.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
interface IPattern
{
    [Binding("setTransform")]
    void setTransform(DomMatrix transform);
}
