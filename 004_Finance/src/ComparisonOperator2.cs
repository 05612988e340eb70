using System.ComponentModel;

/// <summary>
/// Each Description holds the operator's symbol text. NotEqualTo uses "!=".
/// </summary>
internal enum ComparisonOperator2
{
    /// <summary>
    /// &gt;
    /// </summary>
    [Description(">")]
    GreaterThan = 0,

    /// <summary>
    /// &gt;=
    /// </summary>
    [Description(">=")]
    GreaterThanOrEqualTo = 1,

    /// <summary>
    /// &lt;
    /// </summary>
    [Description("<")]
    LesserThan = 2,

    /// <summary>
    /// &lt;=
    /// </summary>
    [Description("<=")]
    LesserThanOrEqualTo = 3,

    /// <summary>
    /// =
    /// </summary>
    [Description("=")]
    EqualTo = 4,

    /// <summary>
    /// &lt;&gt;
    /// </summary>
    [Description("!=")]
    NotEqualTo = 5,
}
