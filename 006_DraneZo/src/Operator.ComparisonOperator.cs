internal abstract partial class Operator : ElementBase
{
    /// <summary>
    /// NamedValue-derived annotation type with two shared read-only instances, each constructed
    /// from one clm.aull string.
    /// </summary>
    public sealed class ComparisonOperator : NamedValue, ryp, Annotation, IMarkable
    {
        public static readonly ComparisonOperator Primary = new ComparisonOperator(clm.aull(-530981716));
        public static readonly ComparisonOperator Secondary = new ComparisonOperator(clm.aull(-530981737));
    }
}
