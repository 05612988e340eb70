/*
 * Script-visible zoomAndPan setting held as a readable and writable unsigned 16-bit value.
 */
using System.Runtime.InteropServices;

[global::System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomAttribute]
[ElementKind((ApiLevel)3)]
internal interface ISvgZoomAndPan {
[SvgElement("zoomAndPan")]
ushort ZoomAndPan {
get; set;
}

}
