/// <summary>
/// Stores the inner handler's target string in the page context, or null when there is no target,
/// and returns a binding over Inner.
/// </summary>
internal sealed class DocumentTitleProcessor : WrapperBase2<ContinueNode>
{
    protected override ValueBinding2 BuildResult(PageContext2 a)
    {
        string baseUri = (Inner.GetTarget() == null) ? null : Inner.GetTarget().gnhq();
        a.reference = baseUri;
        return new ValueBinding2((CellFlags)4, DefaultKinds.ckuz, (Handler2)Inner);
    }
}
