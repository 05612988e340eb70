internal abstract partial class Operator : ElementBase
{
    /// <summary>
    /// NamedValue-derived annotation type with two read-only instances; OperatorSet.Grouped uses
    /// the Secondary one.
    /// </summary>
    public sealed class GroupingOperator : NamedValue, ryp, Annotation, IMarkable
    {
        public static readonly GroupingOperator Primary = new GroupingOperator(clm.aull(-530981297));
        public static readonly GroupingOperator Secondary = new GroupingOperator(clm.aull(-530981313));
    }
}
