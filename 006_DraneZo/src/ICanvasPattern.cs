/*
 * Canvas pattern whose setTransform sets a 2D matrix for its tiling.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[BrowserExposed]
[Binding(DomVersion.Level1)]
internal interface ICanvasPattern
{
    [CssName("setTransform")]
    void SetTransform(IDomMatrix2D transform);
}
