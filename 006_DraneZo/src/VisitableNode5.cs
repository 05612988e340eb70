/// <summary>
/// Accepts a visitor by passing itself to the visitor's VisitDirective callback.
/// </summary>
[System.Serializable]
internal sealed class VisitableNode5 : ElementBase5
{
    [System.Diagnostics.DebuggerStepThrough]
    public override void __n8434553e4cedd6c23429b2a2(IElementVisitor context)
    {
        context.VisitDirective(this);
    }
}
