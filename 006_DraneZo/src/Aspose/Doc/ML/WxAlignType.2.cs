/*
 * Horizontal alignments with Description tokens: left, center, right, inside and outside are
 * values 0 to 4, and NullValue is 5.
 */
using System.ComponentModel;
namespace Aspose.Doc.ML
{
  /// <summary>Specifies the possible values for horizontal alignment.</summary>
internal enum WxAlignType
  {
    [Description("left")] Left,
    [Description("center")] Center,
    [Description("right")] Right,
    [Description("inside")] Inside,
    [Description("outside")] Outside,
    [Description("null value")] NullValue,
  }
}
