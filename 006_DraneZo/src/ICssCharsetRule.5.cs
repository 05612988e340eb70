/*
 * Exposes a CSS charset rule to scripts and COM under the DOM name CSSCharsetRule. It extends
 * ICssParentRule with a readable and writable Encoding string, which scripts see as encoding.
 */
using System.Runtime;
using System.Text;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

[Exposed]
[ComType(ExposureLevel.Full)]
[System.Runtime.InteropServices.ComVisible(true)]
[DomName("CSSCharsetRule")]
internal interface ICssCharsetRule : ICssParentRule
{
    [DomName("encoding")]
    string Encoding {
        get;
        set;
    }
}
