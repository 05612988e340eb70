using System.Collections.Generic;

/// <summary>
/// Find returns a List, so one lookup can yield several matches. Kids and Values expose a node's
/// contents as arrays.
/// </summary>
internal interface NamedActionTree : IFontInfo2, INode2, IDocumentContext {
    NamedActionTree[] GetKids();

    IItemCollection2 GetItems();

    rnv[] Values();

    bool IsLeaf();

    bool IsRoot();

    bool IsEmpty();

    NamedActionTree GetFirst();

    NamedActionTree GetLast();

    void Insert(INode2 arg0, INode2 arg1);

    List<rnv> Find(INode2 arg0);

    void Remove(INode2 arg0);
}
