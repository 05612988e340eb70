/// <summary>
/// Extends IParagraphList and IDocumentContext5 with accessors for the document, name, target, box,
/// an optional index, an href and descriptive text.
/// </summary>
internal interface IFieldNode : IParagraphList, IDocumentContext5
{
    ppi GetDocument();
    string GetName();
    IPdfDictionary2 GetTarget();
    ITextNode GetBox();
    int? GetIndex();
    string GetHref();
    string GetTitle();
    string GetDescription();
    string GetNote();
    IMarkupSource GetStyle();
    string GetTag();
}
