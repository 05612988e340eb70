/// <summary>
/// Abstract rule with an identifier that tests a PDF dictionary within a document.
/// </summary>
internal abstract class MatchRule
{
    public abstract string GetIdentifier();
    public abstract bool Matches(IPdfDictionary dictionary, IPdfDocument document);
}
