/*
 * Script-visible CSSMediaRule holding a media list and a nested rule list, with insertRule and
 * deleteRule addressing that list by long index.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("CSSMediaRule")]
[Flags2(DispatchKind.Interface)]
internal interface ICssMediaRule : SourceLocation
{
    [ScriptName("media")]
    IStringList Media { get; }

    [ScriptName("cssRules")]
    ICSSRuleList CssRules { get; }

    [ScriptName("insertRule")]
    long InsertRule(string rule, long index);

    [ScriptName("deleteRule")]
    void DeleteRule(long index);
}
