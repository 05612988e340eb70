/// <summary>
/// Evaluates a return statement. Initialize builds an ExpressionBase from the node's expression
/// when there is one, and Emit wraps its value in a Return result. When there is no expression, or
/// Initialize has not run, Emit returns Undefined.
/// </summary>
internal sealed class StyleResolver2 : WrapperBase<ReturnStatementNode>
{
  private ExpressionBase expression;

  protected override void Initialize(EvaluationContext2 context)
  {
    this.expression = Node.GetExpression() != null ? ExpressionBase.Create(Node.GetExpression()) : (ExpressionBase) null;
  }

  protected override GraphicsState6 Emit(EvaluationContext2 context)
  {
    ScriptValue2 value = this.expression != null ? this.expression.Evaluate(context).ToValue() : ScriptValue2.Undefined;
    return new GraphicsState6(ResultKind2.Return, value, (PropertyBagBase) this.Node);
  }
}
