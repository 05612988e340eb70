/// <summary>
/// Reports whether a TwoOperandNode expression is present and returns that expression.
/// </summary>
internal interface IStyleSource {
    TwoOperandNode GetExpression();
    bool HasExpression();
}
