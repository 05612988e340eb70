/*
 * Declares the COM-visible DOM contract for a CSS import rule, exposing its href, its media list
 * and the loaded style sheet.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("CSSImportRule")]
[ComType(ExposureLevel.All)]
internal interface CssImportRule : ICssParentRule
{
    [DomName("href")]
    string Href { get; }

    [DomName("media")]
    IStringList Media { get; }

    [DomName("styleSheet")]
    [ParameterFlag]
    ICssStyleSheet StyleSheet { get; }
}
