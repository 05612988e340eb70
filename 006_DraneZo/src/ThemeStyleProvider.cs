/// <summary>
/// Evaluates an if-statement node to a graphics state. Initialize must run before Emit and prepares
/// the condition and branch resolvers. Emit resolves the then or else branch, keeps the default
/// when false with no else, and always replaces the region with an empty value.
/// </summary>
internal sealed class ThemeStyleProvider : WrapperBase<IfStatementNode>
{
    private ResourceResolver6 thenResolver;
    private ExpressionBase condition;
    private ResourceResolver6 elseResolver;

    protected override void Initialize(EvaluationContext2 context)
    {
        thenResolver = new ResourceResolver6(Node.ThenBranch());
        condition = ExpressionBase.Create(Node.Condition());
        elseResolver = Node.ElseBranch() != null ? new ResourceResolver6(Node.ElseBranch()) : null;
    }

    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        var result = GraphicsState6.GetDefault();
        if (Checks.IsTrue(condition.Evaluate(context)))
            result = thenResolver.Resolve(context);
        else if (elseResolver != null)
            result = elseResolver.Resolve(context);
        return result.WithRegion(ScriptValue2.Empty);
    }
}
