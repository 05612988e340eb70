using System.ComponentModel;
namespace Aspose.Doc.ML
{
  /// <summary>Specifies the possible values for relative horizontal/vertical anchor locations.</summary>
internal enum WAnchorValue
  {
    /// <summary>
    /// Text is zero and thus the default, not NullValue.
    /// </summary>
    [Description("text")] Text,
    [Description("margin")] Margin,
    [Description("page")] Page,
    [Description("null value")] NullValue,
  }
}
