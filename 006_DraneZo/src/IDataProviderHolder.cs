/// <summary>
/// Hands out a text encoder on request.
/// </summary>
internal interface IDataProviderHolder
{
    ITextEncoder GetEncoder();
}
