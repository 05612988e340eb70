/*
 * Keeps a parsed selector in Inner and renders it between two strings from StringTable. It also
 * declares the comparison, logical-conjunction and timestamp enums and a set of marker strings
 * looked up from the same table.
 */
using GalnoRas.Metadata.Common;

internal sealed partial class DescribedValue
{
    public DescribedValue(string text, bool query)
    {
        // When text is null or empty, Inner stays unset. The query flag is passed to cko in either
        // case.
        if (!string.IsNullOrEmpty(text))
        {
            Inner = koc(text);
        }
        cko(query);
    }

    public override string ToString()
    {
        // The selector's own text is framed by two StringTable strings, which are looked up again
        // on each call.
        return StringTable.GetTagName(-510160414) + Inner.ToString() + StringTable.GetTagName(-510265830);
    }

    internal SelectorBase Inner;
    private bool isQuery;

    // Operators for comparison
    internal enum ComparisonOperator
    {
        /// <summary>
        /// Each Description attribute holds the symbol form of its operator; for example,
        /// GreaterThanOrEqualTo carries "&gt;=".
        /// </summary>
        [System.ComponentModel.Description(">")]
        GreaterThan,
        [System.ComponentModel.Description(">=")]
        GreaterThanOrEqualTo,
        [System.ComponentModel.Description("<")]
        LesserThan,
        [System.ComponentModel.Description("<=")]
        LesserThanOrEqualTo,
        [System.ComponentModel.Description("=")]
        EqualTo,
        [System.ComponentModel.Description("!=")]
        NotEqualTo
    }

    /// <summary>
    /// Operators for logical jugation
    /// </summary>
    internal enum LogicalConjunction
    {
        /// <summary>
        /// NONE is the first member and so takes the enum's default value of zero.
        /// </summary>
        NONE,
        AND,
        OR,
        XOR
    }

    /// <summary>
    /// Specific various file timestamps
    /// </summary>
    internal enum WhichTime
    {
        atime,
        mtime,
        ctime
    }

    private static class Markers
    {
        /// <summary>
        /// These are static readonly, so each marker is fetched from StringTable once, when Markers
        /// is first used.
        /// </summary>
        public static readonly string OpenMarker = StringTable.GetTagName(-510153559);
        public static readonly string CloseMarker = StringTable.GetTagName(-510153586);
        public static readonly string LeftDelimiter = StringTable.GetTagName(-510153610);
        public static readonly string RightDelimiter = StringTable.GetTagName(-510153644);
    }
}
