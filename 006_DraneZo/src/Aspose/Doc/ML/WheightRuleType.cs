/*
 * Height rule kinds with Description text; At_least carries the text atLeast, and NullValue, value
 * 3, follows Auto, Exact and At_least at 0 to 2.
 */
using System.ComponentModel;

namespace Aspose.Doc.ML
{
    internal enum WheightRuleType
    {
        [Description("auto")]
        Auto,
        [Description("exact")]
        Exact,
        [Description("atLeast")]
        At_least,
        [Description("null value")]
        NullValue
    }
}
