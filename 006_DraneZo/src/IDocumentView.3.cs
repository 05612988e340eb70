/*
 * Adds the DOM defaultView property, which returns the same interface type this one extends.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.Full)]
internal interface IDocumentView : IDocumentHolder2
{
    [DomName("defaultView")]
    IDocumentHolder2 DefaultView { get; }
}
