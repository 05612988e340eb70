/// <summary>
/// Exposes an expression whose evaluation yields a reference that must resolve for reading: the
/// target is built once from the syntax node, and a failed resolution raises a reference error
/// naming the target.
/// </summary>
internal sealed class NamedForwarder : JsExpression
{
    private readonly JsExpression target;

    private readonly string targetName;

    public NamedForwarder(JsSyntaxNode node)
        : base(node)
    {
        target = JsExpression.Build(node.GetTarget());
        // Only an identifier target supplies a name; for any other target this stays null and the
        // error message carries only the table text.
        targetName = (node.GetTarget() as JsIdentifier)?.GetName();
    }

    protected override object ExecuteCore(JsExecutionContext context)
    {
        ResolveOrReport(context, out JsReference reference, out JsBinding binding);
        return reference;
    }

    public override JsReference Dispatch(JsExecutionContext context)
    {
        context.CurrentLocation = SourceLocation;
        // Unlike ExecuteCore, this path records the source location first, so errors raised below
        // point at this expression.
        ResolveOrReport(context, out JsReference reference, out JsBinding binding);
        return reference;
    }

    internal void ResolveOrReport(JsExecutionContext context, out JsReference reference, out JsBinding binding)
    {
        reference = target.Dispatch(context);
        // A null reference and a failed read lookup are treated the same; binding is only
        // meaningful when no error is thrown.
        if (reference is null || !reference.TryResolve(context.Engine.GetRealm(), out binding, LookupFlags.Read, null))
        {
            binding = null;
            JsErrors.ThrowReferenceError(context.Engine.GetRealm(), targetName + StringTable.Get(-1037598213));
        }
    }
}
