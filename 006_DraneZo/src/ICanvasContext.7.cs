/*
 * Canvas drawing state declared as a COM-visible interface whose members map through ApiName to
 * script-facing names for line width, caps, joins, miter limit, dashing, font and text alignment.
 */
using System.Runtime.InteropServices;

#nullable disable

[ComVisible(true)]
[DomAttribute]
[Definition]
[ComponentVersion(AttributeTarget.Interface)]
internal interface ICanvasContext
{
  /// <summary>lineWidth property</summary>
  [ApiName("lineWidth")]
  double LineWidth { get; set; }

  /// <summary>lineCap property</summary>
  [ApiName("lineCap")]
  string LineCap { get; set; }

  /// <summary>lineJoin property</summary>
  [ApiName("lineJoin")]
  string LineJoin { get; set; }

  /// <summary>miterLimit property</summary>
  [ApiName("miterLimit")]
  double MiterLimit { get; set; }

  /// <summary>
  /// The dash pattern is passed as an array of doubles, and GetLineDash hands back the same array
  /// type.
  /// </summary>
  [ApiName("setLineDash")]
  void SetLineDash(double[] p0);

  [ApiName("getLineDash")]
  double[] GetLineDash();

  /// <summary>lineDashOffset property</summary>
  [ApiName("lineDashOffset")]
  double LineDashOffset { get; set; }

  /// <summary>font property</summary>
  [ApiName("font")]
  string Font { get; set; }

  /// <summary>textAlign property</summary>
  [ApiName("textAlign")]
  string TextAlign { get; set; }

  /// <summary>textBaseline property</summary>
  [ApiName("textBaseline")]
  string TextBaseline { get; set; }
}
