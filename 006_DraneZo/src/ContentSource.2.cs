/// <summary>
/// Abstract base whose subclasses supply a name and a true/false test over an object dictionary and
/// a document.
/// </summary>
internal abstract class ContentSource
{
    public abstract string GetName();
    public abstract bool Evaluate(IObjectDictionary dictionary, IPdfSecureDocument document);
}
