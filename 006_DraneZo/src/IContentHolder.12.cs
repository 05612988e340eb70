/// <summary>
/// Exposes its content as an ITextEncoder.
/// </summary>
internal interface IContentHolder
{
    ITextEncoder GetContent();
}
