/// <summary>
/// Wraps an expression statement node. Initialize builds the expression once, and Emit resolves it
/// against the context and pairs the result with the context state and node in a GraphicsState6, so
/// Initialize must run before Emit.
/// </summary>
internal sealed class ScopedResolverFactory : WrapperBase<ExpressionStatementNode>
{
   private ExpressionBase expression;
   private ReferenceExpression reference;
   protected override void Initialize(EvaluationContext2 context)
   {
      expression = ExpressionBase.Create(Node.GetExpression());
      reference = expression as ReferenceExpression;
   }
   protected override GraphicsState6 Emit(EvaluationContext2 context)
   {
      ScriptValue2 value;
      if (reference != null)
      {
         value = reference.Resolve(context);
      }
      else
      {
         value = expression.Resolve(context);
      }
      return new GraphicsState6(context.State, value, (PropertyBagBase)Node);
   }
}
