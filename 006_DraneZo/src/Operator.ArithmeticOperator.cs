internal abstract partial class Operator : ElementBase
{
    /// <summary>
    /// Nested kto-derived annotation type with two shared read-only instances, each named by a
    /// clm.aull string.
    /// </summary>
    public sealed class ArithmeticOperator : kto, ryp, Annotation, IMarkable
    {
        public static readonly ArithmeticOperator Primary = new ArithmeticOperator(clm.aull(-530980950));
        public static readonly ArithmeticOperator Secondary = new ArithmeticOperator(clm.aull(-530980969));
    }
}
