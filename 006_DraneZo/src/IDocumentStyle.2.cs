/*
 * Exposes a read-only styleSheets list to scripts.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.All)]
internal interface IDocumentStyle
{
    [DomName("styleSheets")]
    IStyleSheetList StyleSheets { get; }
}
