/// <summary>
/// Evaluates an arbitrary object value within a supplied context.
/// </summary>
internal interface IEvaluator {
    fkj Evaluate(object value, pmw context);
}
