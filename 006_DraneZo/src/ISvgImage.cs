/*
 * Script-bound SVG image facet with read-only viewBox and preserveAspectRatio properties.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[ComVisibleWrapper]
[Attribute2(IAttributeValue2.All)]
internal interface ISvgImage
{
    [BindingName("viewBox")]
    zcw ViewBox { get; }

    [BindingName("preserveAspectRatio")]
    unc PreserveAspectRatio { get; }
}
