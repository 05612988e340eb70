/// <summary>
/// Exposes a CSS rule to script as CSSRule, with its type, a writable cssText, and links to its
/// parent sheet and parent rule.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ScriptName("CSSRule")]
[Flags2(DispatchKind.DualInterface)]
internal interface SourceLocation
{
    [ScriptName("type")]
    short Type { get; }
    [ScriptName("cssText")]
    string CssText { get; set; }
    [ScriptName("parentStyleSheet")]
    ICssStyleSheet ParentStyleSheet { get; }
    [ScriptName("parentRule")]
    SourceLocation ParentRule { get; }
}
