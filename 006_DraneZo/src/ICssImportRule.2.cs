/*
 * Script-visible CSSImportRule with read-only href, media list and style sheet; the styleSheet
 * getter carries SameObject.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("CSSImportRule")]
[Flags2(DispatchKind.Interface)]
internal interface ICssImportRule : SourceLocation
{
    [ScriptName("href")]
    string Href { get; }

    [ScriptName("media")]
    IStringList Media { get; }

    [ScriptName("styleSheet")]
    [SameObject]
    ICssStyleSheet StyleSheet { get; }
}
