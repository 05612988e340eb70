internal sealed partial class ShortCircuitBinary : BinaryExpression2
{
        /// <summary>
        /// Only LogicalAnd, LogicalOr and NullishCoalescing count as short-circuiting, and every
        /// other operator returns false.
        /// </summary>
        internal static bool IsShortCircuit(BinaryOperator3 opType)
        {
            switch (opType)
            {
                case BinaryOperator3.LogicalAnd:
                case BinaryOperator3.LogicalOr:
                case BinaryOperator3.NullishCoalescing:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Rebuilds the expression with the same operator and the given operands, so the copy stays
        /// a ShortCircuitBinary.
        /// </summary>
        protected override BinaryExpression2 __n3ed3defbd685fc718b5ce79d(ListBackedPropertyHost left, ListBackedPropertyHost right)
        {
            return new ShortCircuitBinary(GetOperator(), left, right);
        }
}
