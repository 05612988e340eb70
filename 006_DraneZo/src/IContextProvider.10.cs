/// <summary>
/// Declares one getter that returns an ITextEncoder2.
/// </summary>
internal interface IContextProvider
{
    ITextEncoder2 GetEncoder();
}
