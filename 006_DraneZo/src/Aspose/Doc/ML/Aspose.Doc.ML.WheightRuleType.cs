/*
 * Four height rule values with Description strings; At_least is tagged with the camel-case string
 * "atLeast".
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
