/// <summary>
/// COM-visible, scriptable interface exposed to scripts as CSSKeyframeRule, offering read-only key
/// text and a style declaration.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ScriptName("CSSKeyframeRule")]
[Flags2(DispatchKind.All)]
internal interface ICssKeyframeRule : SourceLocation
{
    string KeyText
    {
        get;
    }
    ICssStyleDeclaration Style
    {
        get;
    }
}
