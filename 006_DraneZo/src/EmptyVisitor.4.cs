/// <summary>
/// Hands each node context and a new dak to VisitorHelper.espf; ignores ends.
/// </summary>
internal struct EmptyVisitor : ISink
{
    public void Process(NodeContext context)
    {
        VisitorHelper.espf<IByteTransform>(context, new dak());
    }

    public void Process(EndContext context)
    {
    }
}
