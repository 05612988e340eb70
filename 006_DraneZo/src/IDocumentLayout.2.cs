/*
 * Declares a layout contract over INodeLink2 entries that supports append, insert, clone, remove
 * and lookup, with a parallel set of calls keyed by tnb values. It also gives integer access to
 * pages, levels and cells, and a getter and setter for each of the empty, dirty and read-only
 * flags.
 */
using DraneZo;

internal interface IDocumentLayout
{
    IResourceStore GetRootNode();

    xol GetStyleSheet();

    void AppendNode(INodeLink2 p0);

    INodeLink2 CloneNode(INodeLink2 p0);

    void InsertNodeAt(INodeLink2 p0, int p1);

    void RemoveNode(INodeLink2 p0);

    void AppendNode(IIndexedList p0);

    void ClearNodes();

    /// <summary>
    /// FindNode has three overloads: two ints, two ints with a bool, and a single tnb.
    /// </summary>
    INodeLink2 FindNode(int p0, int p1);

    INodeLink2 FindNode(int p0, int p1, bool p2);

    IIndexedList GetItemAt(int p0);

    void Invalidate();

    void SelectIndex(int p0);

    /// <summary>
    ///   Check that sub tree exists with parent node.
    /// </summary>
    /// <param name="p0"> Node. </param>
    /// <returns> Return true if sub tree found. </returns>
    bool ContainsNode(INodeLink2 p0);

    int GetPageCount();

    int GetCurrentIndex();

    void Refresh();

    DraneZo.Document GetDocument();

    int GetLevel(int p0);

    tnb GetFeature(int p0, int p1);

    tnb GetFeature(INodeLink2 p0);

    INodeLink2 FindNode(tnb p0);

    void InsertNodeAt(int p0, int p1, int p2);

    void RemoveNode(tnb p0);

    bool IsNodeVisible(INodeLink2 p0);

    void SetNodeVisible(INodeLink2 p0, bool p1);

    tnb[] GetChildren();

    bool IsEmpty();

    void SetEmpty(bool p0);

    bool IsDirty();

    void SetDirty(bool p0);

    bool IsReadOnly();

    void SetReadOnly(bool p0);

    xol GetStyle();

    void SelectFeature(tnb p0);

    void ClearSelection();

    IPage GetCell(int p0, int p1);

    void SetCell(int p0, int p1, IPage p2);
}
