/*
 * Declares seven interfaces for document content and nodes, with no implementation. An interface
 * can inherit only interfaces, so PdfArray, IObjectDictionary and IStyleSource2, named here as
 * bases, are interface types, and implementers take on all their members too. Types from the
 * DraneZo namespace are written fully qualified because these declarations sit outside any
 * namespace.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Several members share a name and differ only by parameters. Move takes either (context, index)
/// or (from, to, count). Find takes a range, a range plus an exact flag, or a span. Select takes a
/// range or a context. A call with a different argument count binds to a different member.
/// </summary>
internal interface IContentBuilder
{
    ResourceTable GetResources();

    Rectangle2 GetCursor();

    void Add(IDrawingContext context);

    IDrawingContext Insert(IDrawingContext context);

    void Move(IDrawingContext context, int index);

    void Remove(IDrawingContext context);

    void Add(IWeightedList list);

    void Clear();

    IDrawingContext Find(int start, int end);

    IDrawingContext Find(int start, int end, bool exact);

    IWeightedList GetAt(int index);

    void Reset();

    void Skip(int count);

    bool Contains(IDrawingContext context);

    int GetCount();

    int GetCapacity();

    void Flush();

    DraneZo.Document GetDocument();

    int GetOffset(int index);

    ContentSpan Select(int start, int end);

    ContentSpan Select(IDrawingContext context);

    IDrawingContext Find(ContentSpan span);

    void Move(int from, int to, int count);

    void Remove(ContentSpan span);

    bool IsBound(IDrawingContext context);

    void SetFlag(IDrawingContext context, bool value);

    ContentSpan[] ToArray();

    bool IsReadOnlyEmpty();

    void SetReadOnly(bool readOnly);

    bool IsClosed();

    void SetOpen(bool open);

    bool IsDirty();

    void SetDirty(bool dirty);

    Rectangle2 GetBounds();

    void Attach(ContentSpan span);

    void Commit();

    IDocumentNode2 GetSegment(int start, int end);

    void SetSegment(int start, int end, IDocumentNode2 node);
}

internal interface INumericRange : PdfArray, IDocumentNode2, IEnumerable<IDocumentNode2>, IEnumerable, IDocumentNode
{
    double GetMinimum();

    void SetMinimum(double value);

    double GetMaximum();

    void SetMaximum(double value);

    double GetStep();

    void SetStep(double value);

    double GetDefault();

    void SetDefault(double value);
}

internal interface IChildNodeMap : IObjectDictionary, IDocumentNode2, IDocumentNode, IEnumerable<KeyValuePair<string, IDocumentNode2>>, IEnumerable
{
    INamedValue GetChildren5();

    IStyleDeclaration GetAttributes2();

    IDateTimeProperties GetParent6();
}

internal interface ILayerStack2 : IStyleSource2, IObjectDictionary, IDocumentNode2, IDocumentNode, IEnumerable<KeyValuePair<string, IDocumentNode2>>, IEnumerable
{
    IntegerValue2 GetLayer1();

    void SetLayer1(IntegerValue2 value);

    IntegerValue2 GetLayer2();

    void SetLayer2(IntegerValue2 value);

    IntegerValue2 GetLayer3();

    void SetLayer3(IntegerValue2 value);

    IntegerValue2 GetLayer4();

    void SetLayer4(IntegerValue2 value);

    IntegerValue2 GetLayer5();

    void SetLayer5(IntegerValue2 value);

    IntegerValue2 GetLayer6();

    void SetLayer6(IntegerValue2 value);

    IntegerValue2 GetLayer7();

    void SetLayer7(IntegerValue2 value);

    IntegerValue2 GetLayer8();

    void SetLayer8(IntegerValue2 value);

    IntegerValue2 GetLayer9();

    void SetLayer9(IntegerValue2 value);

    IntegerValue2 GetLayer10();

    void SetLayer10(IntegerValue2 value);

    IntegerValue2 GetLayer11();

    void SetLayer11(IntegerValue2 value);
}

/// <summary>
/// Each node exposes two INode2 links, first child and next sibling, as getter and setter pairs.
/// Both links are typed INode2, so any implementer can be linked to any other. Accept hands the
/// node to an IElementVisitor2.
/// </summary>
internal interface INode2
{
    INode2 GetFirstChild();

    void SetFirstChild(INode2 node);

    INode2 GetNextSibling();

    void SetNextSibling(INode2 node);

    void Accept(IElementVisitor2 visitor);
}

internal interface IPageVisitor
{
    void VisitPage(DraneZo.Page page);
}

/// <summary>
/// Takes a whole List of DiffOperation values in one call rather than one operation at a time.
/// </summary>
internal interface IDiffSink
{
    void ApplyOperations(List<DraneZo.Comparison.DiffOperation> operations);
}
