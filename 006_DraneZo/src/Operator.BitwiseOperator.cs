internal abstract partial class Operator : ElementBase
{
    /// <summary>
    /// Nested kto-derived annotation type offering two read-only instances, Primary and Secondary,
    /// named through clm.aull.
    /// </summary>
    public sealed class BitwiseOperator : kto, ryp, Annotation, IMarkable
    {
        public static readonly BitwiseOperator Primary = new BitwiseOperator(clm.aull(-530980882));
        public static readonly BitwiseOperator Secondary = new BitwiseOperator(clm.aull(-530980926));
    }
}
