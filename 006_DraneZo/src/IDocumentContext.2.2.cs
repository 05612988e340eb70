/// <summary>
/// Document context that takes a reference resolver, looks up config entries for a DomElement, and
/// returns the evaluator and root nodes.
/// </summary>
internal interface IDocumentContext
{
    void SetResolver(IRefResolver collection);

    IConfigBase FindByElement(DomElement element);

    IConfigBase FindByNode(DomElement element);

    EvaluationContext2.Evaluator GetEvaluator();

    RootNode GetRoot();

    RootNode GetNodeRoot(DomElement element);
}
