/*
 * COM-visible, scriptable SVG viewport that exposes animated viewBox and preserveAspectRatio
 * values to scripts.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.Public)]
internal interface ISvgViewport
{
    [ScriptName("viewBox")]
    AnimatedRect ViewBox { get; }

    [ScriptName("preserveAspectRatio")]
    AnimatedAspectRatio PreserveAspectRatio { get; }
}
