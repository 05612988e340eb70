internal abstract partial class Operator : ElementBase
{
    /// <summary>
    /// NamedValue-derived annotation type with two shared read-only instances, each named by a
    /// clm.aull string.
    /// </summary>
    public sealed class OrderingOperator : NamedValue, ryp, Annotation, IMarkable
    {
        public static readonly OrderingOperator Primary = new OrderingOperator(clm.aull(-530981754));
        public static readonly OrderingOperator Secondary = new OrderingOperator(clm.aull(-530981515));
    }
}
