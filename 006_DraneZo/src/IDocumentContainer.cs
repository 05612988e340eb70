/*
 * COM-visible contract that exposes its IViewHost through a property bound by fxe to the script
 * name document.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[obp]
[jcd((oad)3)]
internal interface IDocumentContainer
{
    [fxe("document")]
    IViewHost Document { get; }
}
