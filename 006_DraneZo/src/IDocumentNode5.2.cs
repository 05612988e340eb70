/*
 * Node in a document tree. It links to its parent and children, reports its index, depth and text
 * statistics, lays itself out from an iterator and a context, and collects source regions for a
 * given level.
 */
using System.Collections.Generic;

internal interface IDocumentNode5 : oz
{
    void AddChild(IDocumentNode5 child);
    IDocumentNode5 GetParent();
    void Reset();
    laj GetStyle();
    bool HasContent();
    void SetVisible(bool visible);
    LayoutBase Clone(LayoutBase layout);
    void Apply(LayoutBase layout);
    int GetIndex();
    int GetDepth();
    bool IsEmpty();
    bool IsLast();
    void Layout(IIterator<abkx> iterator, wcg context);
    bool IsAtLevel(int level);
    /// <summary>
    /// GetChildren returns a List and SetChildren replaces it as a whole, while AddChild and
    /// RemoveChild change one entry at a time.
    /// </summary>
    List<IDocumentNode5> GetChildren();
    bool HasChildren();
    void RemoveChild(IDocumentNode5 child);
    void SetChildren(List<IDocumentNode5> children);
    List<ISourceRegion> Collect(wcg context, int level);
    List<ISourceRegion> CollectFrom(List<ISourceRegion> regions, int level);
    int GetLineCount();
    int GetWordCount();
    bool IsBold();
    bool IsItalic();
    bool IsUnderlined();
    SourceValue GetSourceValue();
    abkx Transform(abkx value);
    void Invalidate();
    bool IsLineBreak();
    bool IsSpace();
    bool IsTab();
    List<ISourceRegion> CollectWithStack(wcg context, int level, Stack<IDocumentNode5> stack, abkx value, IDocumentNode5 node);
}
