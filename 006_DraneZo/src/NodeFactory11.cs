/// <summary>
/// Returns a new NodeFactory3 bound to the given session on every call.
/// </summary>
internal sealed class NodeFactory11 : BuilderBase, INodeFactory, IRecordReader2, IBuildable
{
    public IDomImplementation ReadRecord(DocumentSession2 session)
    {
        return new NodeFactory3(session);
    }
}
