/*
 * Read-only CSSImportRule contract exported to script, extending CssRule with the import's href,
 * its media list and the imported style sheet.
 */
using System.Runtime.InteropServices;

[ComVisibleAttribute(true)]
[Export]
[DOMInterface("CSSImportRule")]
[JSModuleExport(JSExportMode.All)]
internal interface ICssImportRule : CssRule
{
    [DOMInterface("href")]
    string Href { get; }

    [DOMInterface("media")]
    IStringList Media { get; }

    [DOMInterface("styleSheet")]
    [Exported]
    ICssStyleSheet StyleSheet { get; }
}
