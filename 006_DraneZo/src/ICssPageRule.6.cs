/*
 * COM-visible DOM contract for a CSS page rule: selectorText can be read and written, while the
 * style declaration is read-only. DomName attributes give the script-facing names.
 */
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Schema;

[ComVisible(true)]
[Exposed]
[DomName("CSSPageRule")]
[RemoteAccess((AccessFlags)3)]
internal interface ICssPageRule : ICssRule
{
    [DomName("selectorText")]
    string SelectorText
    {
        get;
        set;
    }

    [DomName("style")]
    ICssStyleDeclaration Style
    {
        get;
    }
}
