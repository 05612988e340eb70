/*
 * Read-only DOM previousElementSibling and nextElementSibling properties, both typed as CodeEntry.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.Full)]
internal interface INodeSiblings
{
    [DomName("previousElementSibling")]
    CodeEntry PreviousElementSibling { get; }

    [DomName("nextElementSibling")]
    CodeEntry NextElementSibling { get; }
}
