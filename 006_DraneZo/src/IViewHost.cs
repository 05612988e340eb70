/*
 * COM-visible document container whose DefaultView property is tagged by fxe with the string
 * defaultView.
 */
using DraneZo;

[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[obp]
[jcd(oad.ItemsItem)]
internal interface IViewHost
    : IDocumentContainer
{
    [fxe("defaultView")]
    IDocumentContainer DefaultView { get; }
}
