internal abstract partial class Operator : ElementBase
{
    /// <summary>
    /// NamedValue-derived annotation type whose two instances use the same clm.aull keys as
    /// LogicalOperator's Primary and Secondary.
    /// </summary>
    public sealed class MembershipOperator : NamedValue, ryp, Annotation, IMarkable
    {
        public static readonly MembershipOperator Primary = new MembershipOperator(clm.aull(-530981530));
        public static readonly MembershipOperator Secondary = new MembershipOperator(clm.aull(-531488372));
    }
}
