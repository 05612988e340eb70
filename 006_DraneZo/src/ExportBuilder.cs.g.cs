internal sealed class LookupResolver3 : ExpressionBase {
    private readonly string identifierName;
    public LookupResolver3(PrivateIdentifierNode node) : base(node) {
        identifierName = node.GetIdentifierName();
    }
    protected override object EvaluateCore(EvaluationContext2 context) {
        Context6 current = context.document;
        Scope3 scope = current.GetExecutionContext().PrivateEnvironment;
        if (scope != null) {
            PartKey found = scope.Find(identifierName);
            if ((ScriptValue2)found != (ScriptValue2)null) {
                return found;
            }
        }
        ThrowHelper2.ThrowNodeError(current.GetRealm(), StringDecoder2.GetString(1579499787));
        return null;
    }
}
