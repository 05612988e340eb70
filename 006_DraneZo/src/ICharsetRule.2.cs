/*
 * Script-visible CSSCharsetRule that exposes a read-write encoding string to scripts under the
 * name encoding.
 */
using System.Text;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("CSSCharsetRule")]
[Flags2(DispatchKind.Dual)]
internal interface ICharsetRule : SourceLocation
{
    [ScriptName("encoding")]
    string Encoding
    {
        get;
        set;
    }
}
