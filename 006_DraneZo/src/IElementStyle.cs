/*
 * Exposes an element's style declaration to the DOM as the read-only style property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IElementStyle {
    [DomName("style")]
    ICssStyleDeclaration Style {
        get;
    }

}
