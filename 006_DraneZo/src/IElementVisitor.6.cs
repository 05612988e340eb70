/// <summary>
/// Visitor called with a frame sequence through its single Visit method.
/// </summary>
internal interface IElementVisitor
{
	void Visit(IFrameSequence frames);
}
