internal abstract partial class Operator : ElementBase
{
    /// <summary>
    /// NamedValue-derived annotation type with two read-only instances; OperatorSet uses both, in
    /// Delimited and Paired.
    /// </summary>
    public sealed class DelimiterOperator : NamedValue, ryp, Annotation, IMarkable
    {
        public static readonly DelimiterOperator Primary = new DelimiterOperator(clm.aull(-530981103));
        public static readonly DelimiterOperator Secondary = new DelimiterOperator(clm.aull(-530981114));
    }
}
