/*
 * Script-exposed host that publishes its style sheets under the DomName styleSheets.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Exposed]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IStyleSheetHost
{
    [DomName("styleSheets")]
    IStyleSheetList StyleSheets { get; }
}
