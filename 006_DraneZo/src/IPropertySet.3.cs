/// <summary>
/// A DOM collection that navigates related nodes. Node sets are returned as IntegerOperand (first,
/// last, child, sibling, descendant, ancestor, text and element) and single neighbours as IDomNode.
/// Name, tag, id and class sets come back as IFlaggable, and rules and style rules as ICurveModel.
/// Refresh is its only member without a return value.
/// </summary>
internal interface IPropertySet : IDomCollection, IDomNode, IExtendedNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
    IntegerOperand GetFirstNodes();
    IntegerOperand GetLastNodes();
    IntegerOperand GetChildNodes();
    IntegerOperand GetSiblingNodes();
    IDomList GetNodeItems();
    IRange2 GetAttributes();
    IFlaggable GetNames();
    IntegerOperand GetRelatedNodes();
    IDomList GetMatches();
    ICurveModel GetRules();
    IDomNode GetNextSibling();
    ICurveModel GetStyleRules();
    IDomNode GetPrevious();
    IDomNode GetPreviousSibling();
    IDomNode GetOwnerNode();
    IDomNode GetRootNode();
    IntegerOperand GetDescendants();
    IntegerOperand GetAncestors();
    IFlaggable GetTags();
    IDomNode GetFirstChild();
    IDomNode GetLastChild();
    IntegerOperand GetTextNodes();
    IntegerOperand GetElements();
    IFlaggable GetIds();
    IFlaggable GetClasses();
    void Refresh();
}
