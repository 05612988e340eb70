/// <summary>
/// Visitor node that evaluates to no content (null) and dispatches itself to the resource visitor's
/// Visit.
/// </summary>
internal sealed class ResourceDispatcher : ContentVisitor
{
    internal override ContentRef Evaluate(ref ContentLayout.EvaluationContext context)
    {
        return null;
    }
    protected internal override object Accept(IResourceVisitor visitor)
    {
        var v = visitor;
        return v.Visit(this);
    }
}
