/*
 * Declares read-only previous and next element sibling access, exposed to scripting under the
 * names previousElementSibling and nextElementSibling.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface IElementNavigation2
{
    [CssName("previousElementSibling")]
    ElementRef PreviousSibling
    {
        get;
    }

    [CssName("nextElementSibling")]
    ElementRef NextSibling
    {
        get;
    }
}
