/// <summary>
/// Creates an nze parser context from the graphics context alone; the renderer is not used and
/// Release does nothing.
/// </summary>
internal sealed class ParserContextFactory : kwy
{
	public IParserContext __ne773988ce06eaaa6595e4ff9(IGraphicsContext2 graphics, IFrameRenderer renderer)
	{
		return new nze(graphics);
	}

	public void Release()
	{
	}
}
