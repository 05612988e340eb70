/*
 * COM-visible style-sheet host marked with ObsoleteMarker, adding the DOM-named getOverrideStyle
 * for an element and a string.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Full)]
internal interface IStyleResolver : IStyleSheetHost
{
    [DomName("getOverrideStyle")]
    ICssStyleDeclaration GetOverrideStyle(Element2 p0, string p1);
}
