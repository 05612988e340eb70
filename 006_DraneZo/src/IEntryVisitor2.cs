/// <summary>
/// Visitor that receives one bwd entry per call to its Visit method.
/// </summary>
internal interface IEntryVisitor2
{
	void Visit(bwd entry);
}
