/// <summary>
/// An abstract evaluator that computes an object result from an expression and a context.
/// </summary>
internal abstract class ValueEvaluator {
    public abstract object Evaluate(nxl expression, yjv context);
}
