/*
 * Anchor kinds, each tagged through System.ComponentModel's Description attribute with a text
 * form; NullValue comes last, leaving Text, Margin and Page at 0, 1 and 2.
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
