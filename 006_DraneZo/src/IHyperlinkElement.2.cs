/*
 * COM-visible element that exposes an efh under the script name href.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[vgw]
[obp]
[jcd((oad)3)]
internal interface IHyperlinkElement
{
    [fxe("href")]
    efh Href { get; }
}
