/*
 * Gives script, COM and browser-API callers the element that owns an attribute, under the DOM name
 * ownerElement.
 */
using System.Runtime.InteropServices;
using DraneZo.Tagged;
using DraneZo.Forms;
using DraneZo.Annotations;
using DraneZo.Text;
using DraneZo.Plugins;
using DraneZo.Facades;
using DraneZo;
using DraneZo.Operators;

[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.All)]
internal interface IOwnedAttribute
{
    /// <summary>
    /// Gets document ownerElement.
    /// </summary>
    [Tag("ownerElement")]
    Element6 OwnerElement2 { get; }

}
