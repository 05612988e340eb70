/*
 * Four anchor values, each tagged with a Description string; NullValue carries the text "null
 * value".
 */
using System.ComponentModel;

namespace Aspose.Doc.ML
{
    internal enum WAnchorValue
    {
        [Description("text")]
        Text,
        [Description("margin")]
        Margin,
        [Description("page")]
        Page,
        [Description("null value")]
        NullValue
    }
}
