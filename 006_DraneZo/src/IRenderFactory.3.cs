/// <summary>
/// Creates an IParserSession from render options and an IRenderer3.
/// </summary>
internal interface IRenderFactory
{
    IParserSession   Create(RenderOptions options, IRenderer3 renderer);
}
