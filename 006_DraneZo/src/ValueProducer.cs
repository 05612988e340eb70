/// <summary>
/// Delegate that evaluates an Expression to an object result.
/// </summary>
internal delegate object ValueProducer(Expression expression);
