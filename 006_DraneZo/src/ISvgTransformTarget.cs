/*
 * Exposes setTransform, which takes a Transform2, to script and COM on the implementing target.
 */
using System.Runtime.InteropServices;

#nullable disable
#pragma warning disable CS1591
[ComVisible(true)]
[Dom]
[ElementKind(ApiLevel.Code)]
internal interface ISvgTransformTarget
{
  [SvgElement("setTransform")]
  void SetTransform(Transform2 transform);
}
