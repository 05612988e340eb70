/// <summary>
/// Delegate that turns an array of Expressions into a single Expression.
/// </summary>
internal delegate Expression Reducer(Expression[] expressions);
