/// <summary>
/// Factory with a CreateElement overload per source type, each returning fke, plus creators for a
/// renderer, handler, reader, builder and default.
/// </summary>
internal interface IElementFactory
{
    fke CreateElement(uac source);

    fke CreateElement(aacz source);

    fke CreateElement(jdc source);

    IWritableNode CreateRenderer(dot source);

    yyw CreateHandler(StreamHandle handle);

    vbd CreateReader(StreamSourceBase source);

    ged CreateBuilder(TextElement element);

    gnl CreateDefault();
}
