/*
 * Linked node that is itself a PDF object, with next and previous links, first and last flags, a
 * kind, and start and end indices.
 */
using System.Drawing.Text;

internal interface IListNode : IPdfObject, INodeInfo {
    IPdfObject GetNext();
    bool HasNext();
    void SetHasNext(bool hasNext);
    ObjectEntry GetKind();
    int GetStartIndex();
    int GetEndIndex();
    IPdfObject GetPrevious();
    void SetPrevious(IPdfObject previous);
    bool IsFirst();
    void SetFirst(bool first);
    /// <summary>
    /// IsLast has no setter, unlike IsFirst and HasNext.
    /// </summary>
    bool IsLast();
}
