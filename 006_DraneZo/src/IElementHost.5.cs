/// <summary>
/// Host that reports readiness, holds a settable Value, exposes arguments, a visitor and a result,
/// evaluates values and invokes expressions with arguments.
/// </summary>
internal interface IElementHost {
  bool IsReady();
  Value GetValue();
  void SetValue(Value value);
  ArgumentSet GetArguments();
  IDocumentVisitor GetVisitor();
  Value GetResult();
  Value Evaluate(Value value);
  void Invoke(ExpressionBase expression, ArgumentSet arguments, Value[] values);
}
