/// <summary>
/// Document element contract giving its parent, emptiness, name, content, text, URI and
/// description.
/// </summary>
internal interface IDocumentElement
{
    ElementParent GetParent();

    bool IsEmpty();

    string GetName();

    ElementContent GetContent();

    string GetText();

    string GetUri();

    string GetDescription();
}
