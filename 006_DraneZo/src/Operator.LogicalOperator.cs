internal abstract partial class Operator : ElementBase
{
    /// <summary>
    /// NamedValue-derived annotation type with two shared read-only instances, each named by a
    /// clm.aull string.
    /// </summary>
    public sealed class LogicalOperator : NamedValue, ryp, Annotation, IMarkable
    {
        public static readonly LogicalOperator Primary = new LogicalOperator(clm.aull(-530981530));
        public static readonly LogicalOperator Secondary = new LogicalOperator(clm.aull(-531488372));
    }
}
