/*
 * Script-visible keyframe rule of a style sheet, exposing its key text and a style declaration as
 * read-only properties.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd(oad.InterfaceIsIInspectable)]
[fxe("CSSKeyframeRule")]
[vgw]
internal interface ICSSKeyframeRule : CssRule
{
    string KeyText {
        get;
    }
    ICssStyleDeclaration Style {
        get;
    }
}
