/// <summary>
/// Exposes getSVGDocument to script, which returns the hosted SVG document.
/// </summary>
[BrowserWindow]
[ScriptName("GetSVGDocument")]
internal interface ISvgHost {
    [ScriptName("getSVGDocument")]
    SvgDocument GetSvgDocument();
}
