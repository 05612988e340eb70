/*
 * Read-only SVG viewport attributes bound as viewBox and preserveAspectRatio, typed as pyd and
 * eek.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[LegacyAttribute]
[ExposedAttribute]
[ComponentFlags(SpecLevel.Level3)]
internal interface ISvgViewport
{
    [BindingAttribute("viewBox")]
    pyd ViewBox
    {
        get;
    }

    [BindingAttribute("preserveAspectRatio")]
    eek PreserveAspectRatio
    {
        get;
    }
}
