/// <summary>
/// Reading a record yields a new ElementFactory8 built on the given session.
/// </summary>
internal sealed class ContextCreator : BuilderBase, IContextSource, IRecordReader2, IBuildable
{
	public IDomImplementation ReadRecord(DocumentSession2 session)
	{
		return new ElementFactory8(session);
	}
}
