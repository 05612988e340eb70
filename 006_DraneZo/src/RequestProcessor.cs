internal sealed class RequestProcessor : StatementHandler<DeclarationNode> {
    private readonly DeclarationEvaluator evaluator;
    public RequestProcessor(DeclarationNode node) : base(node) {
        // The evaluator is built once from the node. A declaration without an identifier gets a
        // null name, so its value is evaluated but not stored.
        evaluator = new DeclarationEvaluator(node.GetIdentifier() != null ? node.GetIdentifier().GetName() : null, node.GetInitializer(), node.GetKind());
    }
    protected override Completion Execute(QueryContext context) {
        VariableScope scope = context.Engine.GetExecutionContext().Variables;
        // Evaluates in the engine's current variable scope, and the same scope receives the value
        // below.
        ArrayDimension value = evaluator.Evaluate(context, scope);
        // An abrupt completion returns at once with its own type and the value, and skips the
        // assignment.
        if (context.IsAbrupt()) {
            return new Completion(context.CompletionType, value, Location);
        }
        string name = evaluator.Name;
        if (name != null) {
            scope.SetValue((PropertyKey)name, value);
        }
        // A normal declaration completes with the empty value, not the assigned one.
        return new Completion(CompletionType.Normal, ValueConstants.Empty, Location);
    }
}
