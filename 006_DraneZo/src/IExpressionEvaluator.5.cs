/// <summary>
/// An evaluator with a precedence, a sized reader range, a constant test, and a way to combine
/// index entries in a cta context.
/// </summary>
internal interface IExpressionEvaluator
{
    int GetPrecedence();
    ISizedReader GetRange();
    IndexEntry Combine(IndexEntry[] entries, cta context);
    bool IsConstant();
}
