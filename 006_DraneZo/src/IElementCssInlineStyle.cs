/// <summary>
/// Exposes an element's inline CSS declaration to script as style.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.DualInterface)]
internal interface IElementCssInlineStyle
{
    [ScriptName("style")]
    ICssStyleDeclaration Style { get; }
}
