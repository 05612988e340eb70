/// <summary>
/// DOM tree mutations: insert a node before a reference, remove it, import it into a parent and
/// document with a deep flag, adopt it into a document, and detach it.
/// </summary>
internal interface IDomMutator
{
    void InsertBefore(ChildNode node, ChildNode reference);

    void RemoveChild(ChildNode node);

    void ImportNode(ChildNode node, ChildNode parent, DomDocument document, bool deep);

    void AdoptNode(ChildNode node, DomDocument document);

    void DetachNode(ChildNode node);
}
