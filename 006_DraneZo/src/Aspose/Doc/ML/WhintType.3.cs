/*
 * Script hint kinds; Fareast's Description is eastAsia, not a fareast token.
 */
using System.ComponentModel;
namespace Aspose.Doc.ML
{
internal enum WhintType
  {
    [Description("default")] Default,
    [Description("eastAsia")] Fareast,
    [Description("cs")] Cs,
    [Description("null value")] NullValue,
  }
}
