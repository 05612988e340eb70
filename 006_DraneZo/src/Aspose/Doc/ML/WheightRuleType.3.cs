/*
 * Height rules auto, exact and atLeast, plus a final null value member.
 */
using System.ComponentModel;
namespace Aspose.Doc.ML
{
internal enum WheightRuleType
  {
    [Description("auto")] Auto,
    [Description("exact")] Exact,
    [Description("atLeast")] At_least,
    [Description("null value")] NullValue,
  }
}
