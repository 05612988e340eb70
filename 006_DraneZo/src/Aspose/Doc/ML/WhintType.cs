/*
 * Hint kinds with Description text; Fareast carries the text eastAsia, so that member's name and
 * text differ, and NullValue is value 3.
 */
using System.ComponentModel;

namespace Aspose.Doc.ML
{
    internal enum WhintType
    {
        [Description("default")]
        Default,
        [Description("eastAsia")]
        Fareast,
        [Description("cs")]
        Cs,
        [Description("null value")]
        NullValue
    }
}
