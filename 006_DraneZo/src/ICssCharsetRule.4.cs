/*
 * COM-visible CSS rule interface, bound to scripts under the name CSSCharsetRule, with one
 * readable and writable string property.
 */
using System.Text;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

[System.Runtime.InteropServices.ComVisible(true)]
[ElementAttribute]
[BindingName("CSSCharsetRule")]
[ComPolicy(CompatibilityMode.Extended)]
internal interface ICssCharsetRule : ICssRule
{
    /// <summary>
    /// Bound to scripts as the lowercase property name encoding.
    /// </summary>
    [BindingName("encoding")]
    string Encoding
    {
        get;
        set;
    }
}
