/*
 * COM-visible SVG viewport attributes, exposing viewBox and preserveAspectRatio as read-only
 * values under their script names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomAttribute]
[DefinitionAttribute]
[ComponentVersion(AttributeTarget.Level3)]
interface ISvgViewport {
    [ApiName("viewBox")]
    ViewBoxRect ViewBox { get; }

    [ApiName("preserveAspectRatio")]
    AspectRatioValue PreserveAspectRatio { get; }
}
