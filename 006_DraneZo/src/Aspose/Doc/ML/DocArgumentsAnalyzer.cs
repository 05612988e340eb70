using System.ComponentModel;

namespace Aspose.Doc.ML
{
    /// <summary>
    /// Description holds each value's text form; NullValue's text contains a space.
    /// </summary>
    internal enum WAnchorValue
    {
        [Description("text")]
        Text,
        [Description("margin")]
        Margin,
        [Description("page")]
        Page,
        /// <summary>
        /// NullValue is last, so the default value 0 is Text, not NullValue.
        /// </summary>
        [Description("null value")]
        NullValue
    }

    internal enum WheightRuleType
    {
        [Description("auto")]
        Auto,
        [Description("exact")]
        Exact,
        /// <summary>
        /// The C# name At_least differs from its text atLeast, so matching must go by Description.
        /// </summary>
        [Description("atLeast")]
        At_least,
        [Description("null value")]
        NullValue
    }

    internal enum WhintType
    {
        /// <summary>
        /// The text is not considered to be a member of EastAsian or Complex Script.
        /// </summary>
        [Description("default")]
        Default,

        /// <summary>
        /// The text is EastAsian.
        /// </summary>
        [Description("eastAsia")]
        Fareast,

        /// <summary>
        /// The text is considered as an Cs text.
        /// </summary>
        [Description("cs")]
        Cs,

        [Description("null value")]
        NullValue
    }
}

namespace Aspose.Doc.DocumentModel
{
    internal enum BookmarkType
    {
        /// <summary>
        /// Start is 0, the value of an unset field.
        /// </summary>
        Start,
        End
    }
}
