/*
 * Declares DOM-style contracts: a fluent builder, styled elements and style scopes, a PDF object
 * list with index-based editing, a visitor over seven node kinds, pointer and generic event
 * sources, and a state holder with history. It also declares integer enums for input control kinds
 * and module lifecycle status. Several of these types carry ComVisible and ComType attributes, and
 * DomName maps the Style property and addColorStop to script-facing names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Full)]
internal interface IBuilder
{
    /// <summary>
    /// Each method returns IBuilder, so calls can be chained, for example
    /// builder.WithLogger(logger).Start().Finish().
    /// </summary>
    IBuilder WithLogger(ILogger logger);
    IBuilder Start();
    IBuilder Finish();
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.Full)]
internal interface IStyledElement
{
    [DomName("style")]
    ICssStyleDeclaration Style
    {
        get;
    }
}

internal interface IStyleApplier
{
    [PreserveMember(true)]
    void ApplyStyles(StyleTarget target, IDictionary<string, StyleRule> inheritedRules, IDictionary<string, StyleRule> ownRules);
}

internal interface IStyleScope : IDisposable
{
    /// <summary>
    /// Because the interface extends IDisposable, a scope can be placed in a using block in
    /// addition to the explicit Begin and End calls.
    /// </summary>
    void Begin();
    ICssStyleDeclaration GetStyle();
    ICssStyleDeclaration GetStyle(string selector);
    void End();
}

internal interface INodeList2 : PdfObject, IEnumerable<PdfObject>, IEnumerable, PdfContext
{
    PdfObject this[int index]
    {
        get;
        set;
    }
    int ItemCount();
    void Add(PdfObject item);
    void AddRange(PdfObject[] items);
    void Insert(PdfObject item, int index);
    void Remove(PdfObject item);
    void RemoveAt(int index);
    void Clear();
    int IndexOf(PdfObject item);
    List<PdfObject> GetChildren();
    List<PdfObject> GetSiblings();
    void SetChildren(List<PdfObject> children);
}

internal interface INamedNode : PdfObject
{
    string GetName();
    string GetPath();
    void SetName(string name);
    string ToString();
}

internal interface IResolver : IResolverBase
{
    IDomImplementation Resolve(IReadContext context);
}

internal interface IVisitor3
{
    void Visit(SequenceNode node);
    void Visit(ChoiceNode node);
    void Visit(ElementNode node);
    void Visit(AttributeNode node);
    void Visit(TextNode node);
    void Visit(GroupNode node);
    void Visit(AnyNode node);
}

internal interface IEventHandler
{
    void OnEnter(PointerEvent pointerEvent);
    void OnLeave(PointerEvent pointerEvent);
    void OnMove(PointerEvent pointerEvent);
}

internal interface IEventSource<T>
{
    IDisposable Subscribe(IEventObserver<T> observer);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Partial)]
internal interface IStateHolder : IDocumentHost
{
    StateEntry GetCurrent();
    void SetCurrent(StateEntry entry);
    StateEntry GetDefault();
    void SetDefault(StateEntry entry);
    List<ComExportBase> GetItems();
    LinkedList<StateEntry> GetHistory2();
    bool Contains(string name);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Partial)]
internal enum InputType : int
{
    /// <summary>
    /// Numbering starts at 1, so default(InputType), which is 0, matches none of the named members.
    /// </summary>
    Hidden = 1,
    Text = 2,
    Search = 3,
    Telephone = 4,
    Url = 5,
    Email = 6,
    Password = 7,
    Date = 8,
    Month = 9,
    Week = 10,
    Time = 11,
    LocalDateTime = 12,
    Number = 13,
    Range = 14,
    Color = 15,
    Checkbox = 16,
    Radio = 17,
    File = 18,
    Submit = 19,
    Image = 20,
    Reset = 21,
    Button = 22,
}

internal enum ModuleStatus : int
{
    /// <summary>
    /// Unlinked is 0, so a defaulted ModuleStatus reads as Unlinked. The values rise through
    /// Linking, Linked, Evaluating, EvaluatingAsync and Evaluated, so numeric comparisons follow
    /// that sequence.
    /// </summary>
    Unlinked = 0,
    Linking = 1,
    Linked = 2,
    Evaluating = 3,
    EvaluatingAsync = 4,
    Evaluated = 5,
}
