/// <summary>
/// Contract that supplies a text joiner as its source.
/// </summary>
internal interface ISourceProvider
{
    ITextJoiner GetSource();
}
