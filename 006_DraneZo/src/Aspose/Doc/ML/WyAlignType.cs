/*
 * Vertical alignments: Inline is value 0 and so the default, followed by top, center, bottom,
 * inside and outside, with NullValue at 6.
 */
using System.ComponentModel;
namespace Aspose.Doc.ML
{
  /// <summary>Specifies the possible values for vertical alignment.</summary>
internal enum WyAlignType
  {
    [Description("inline")] Inline,
    [Description("top")] Top,
    [Description("center")] Center,
    [Description("bottom")] Bottom,
    [Description("inside")] Inside,
    [Description("outside")] Outside,
    [Description("null value")] NullValue,
  }
}
