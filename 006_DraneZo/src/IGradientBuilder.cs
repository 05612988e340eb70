/*
 * Script API that adds a gradient color stop given as a double offset and a color string.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.Script)]
internal interface IGradientBuilder
{
    [Tag("addColorStop")]
    void AddColorStop(double offset, string color);
}
