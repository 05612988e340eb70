/// <summary>
/// Exposes a CSS margin rule to script as CSSMarginRule, with a read-only name and a style
/// declaration.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ScriptName("CSSMarginRule")]
[Flags2(DispatchKind.DualInterface)]
internal interface ICssMarginRule : SourceLocation
{
    [ScriptName("name")]
    string Name { get; }
    [ScriptName("style")]
    ICssStyleDeclaration Style { get; }
}
