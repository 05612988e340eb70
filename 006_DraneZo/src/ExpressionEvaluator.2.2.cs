/// <summary>
/// Abstract base for evaluators. CanEvaluate reports whether a subclass handles an operand, and
/// Evaluate computes a double from a value and left and right operands.
/// </summary>
internal abstract class ExpressionEvaluator
    {
        public abstract bool CanEvaluate(ExpressionOperand operand);

        public abstract double Evaluate(double value, ExpressionOperand left, ExpressionOperand right);
    }
