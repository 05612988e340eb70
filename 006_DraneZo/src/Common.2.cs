/*
 * Declares contracts shared across the program: two tree-node shapes, a lookup and index family,
 * settings access, text and markup writers, a selectable linked item, and a factory base limited
 * to reference types. None of these types holds state or logic. Each one only fixes the signatures
 * that implementers must supply, so any behavior, call order or ownership comes from the
 * implementing classes. The two tree-node interfaces match member for member except at GetItem,
 * where one returns its own node type and the other returns object.
 */
using System;
using System.Collections.Generic;

internal interface IReadableSequence<T> : IDataSourceProvider
{
    /// <summary>
    /// GetEnumerator returns IValueHolder3&lt;T&gt;, not IEnumerator&lt;T&gt;. A foreach over this
    /// interface compiles only if that type has a readable Current and a bool MoveNext().
    /// </summary>
    IValueHolder3<T> GetEnumerator();
}

internal interface ITreeNode2
{
    int GetDepth();
    ITreeNode2 GetRoot();
    void AddChild(ITreeNode2 child);
    int GetIndex();
    void SetIndex(int index);
    void Reset();
    bool IsEmpty();
    int GetKind();
    string GetLabel();
    int GetSize();
    int GetCapacity();
    ITreeNode2 GetChild(int index);
    void RemoveChild(ITreeNode2 child);
    void SetChild(int index, ITreeNode2 child);
    /// <summary>
    /// Unlike IGenericTreeNode.GetItem, which returns object, this returns a typed node, so callers
    /// need no cast.
    /// </summary>
    ITreeNode2 GetItem(int index);
    void SetValue(int index, int kind, object value);
    int GetVersion();
    void SetVersion(int version);
    int GetFlags();
    void SetFlags(int flags);
    ITreeNode2 Detach();
    string GetKey();
    string ToString();
}

internal interface IInitializable3
{
    void Initialize();
}

internal abstract class ObjectFactoryBase
{
    /// <summary>
    /// The class constraint limits T to reference types, so Create&lt;int&gt; does not compile. The
    /// validator and the returned ValidatedObject share the same T.
    /// </summary>
    public abstract ValidatedObject<T> Create<T>(IValidator<T> validator) where T : class;
}

internal interface IStateSource
{
    StateNode GetNode();
    NodeState GetState();
    bool IsReady();
    bool IsLocked();
}

internal interface IGenericTreeNode
{
    int GetDepth();
    IGenericTreeNode GetRoot();
    void AddChild(IGenericTreeNode child);
    int GetIndex();
    void SetIndex(int index);
    void Reset();
    bool IsEmpty();
    int GetKind();
    string GetLabel();
    int GetSize();
    int GetCapacity();
    IGenericTreeNode GetChild(int index);
    void RemoveChild(IGenericTreeNode child);
    void SetChild(int index, IGenericTreeNode child);
    /// <summary>
    /// Returns object, where ITreeNode2 returns a node, so callers cast the result to use it as a
    /// node.
    /// </summary>
    object GetItem(int index);
    void SetValue(int index, int kind, object value);
    int GetVersion();
    void SetVersion(int version);
    int GetFlags();
    void SetFlags(int flags);
    IGenericTreeNode Detach();
    string GetKey();
    string ToString();
}

internal interface INamedIndex
{
    int GetIndex();
    string GetName();
}

internal interface IRunnable
{
    void Run();
}

internal interface IIndexLookup : IIndexSearch
{
    bool Contains(SearchKey key);
    /// <summary>
    /// index is passed by ref, so the caller must assign it before the call and can read the
    /// updated value afterwards. start is passed by value.
    /// </summary>
    bool TryFind(SearchKey key, ref int index, int start);
}

internal interface IDuplicable<T> : ICloneable
{
    /// <summary>
    /// Implementers supply both this typed copy and ICloneable.Clone, which returns object.
    /// </summary>
    T Duplicate();
}

internal interface ICharLookup
{
    char GetCharacter(string name);
}

internal interface ISettingsStore
{
    bool IsEnabled();
    void SetAttribute(IFormattingOptions options, bool value);
    void Refresh();
    /// <summary>
    /// The returned Dictionary has unique int keys, so each key maps to at most one SettingsEntry.
    /// </summary>
    Dictionary<int, SettingsEntry> GetEntries();
    bool HasChanges();
    void SetVisible(bool visible);
}

internal interface ITextWriter
{
    void Write(string text);
    void WriteLine(string text);
}

internal interface IFlagChecker
{
    bool IsSet(int flag);
}

internal interface IItemCollection2
{
    CollectionItem AddItem(string name, string value);
    IList<CollectionItem> GetItems();
}

internal interface IMarkupWriter3 : ILogSink
{
    /// <summary>
    /// Every Write method takes the target element first. All except WriteFooter and WriteComment
    /// also take an id, and all except WriteComment take an IErrorContext.
    /// </summary>
    void WriteTitle(object element, string id, MarkupOptions options, IErrorContext errors);
    void WriteLink(object element, string id, string href, string text, bool external, IErrorContext errors);
    void WriteImage(object element, string id, MarkupOptions options, string source, IErrorContext errors);
    void WriteInput(object element, string id, string value, bool enabled, IErrorContext errors);
    void WriteNote(object element, string id, string text, IErrorContext errors);
    void WriteButton(object element, string id, string text, bool enabled, IErrorContext errors);
    void WriteLabel(object element, string id, string text, IErrorContext errors);
    void WriteHeader(object element, string id, string text, IErrorContext errors);
    void WriteFooter(object element, IErrorContext errors);
    void WriteSection(object element, string id, string text, IErrorContext errors);
    void WriteParagraph(object element, string id, string text, IErrorContext errors);
    void WriteTable(object element, string id, MarkupOptions options, bool hasHeader, IErrorContext errors);
    void WriteCell(object element, string id, string text, string scope, CellAlignment alignment, IErrorContext errors);
    void WriteRow(object element, string id, string text, IErrorContext errors);
    void WriteBreak(object element, string id, IErrorContext errors);
    void WriteList(object element, string id, ListKind kind, IErrorContext errors);
    void WriteQuote(object element, string id, string text, string source, IErrorContext errors);
    void WriteCode(object element, string id, string text, IErrorContext errors);
    void WriteEmphasis(object element, string id, string text, IErrorContext errors);
    void WriteStrong(object element, string id, string text, IErrorContext errors);
    void WriteSpan(object element, string id, string text, IErrorContext errors);
    void WriteDiv(object element, string id, string text, bool inline, IErrorContext errors);
    void WriteHeading(object element, string id, IErrorContext errors);
    void WriteFigure(object element, string id, IErrorContext errors);
    void WriteComment(object element);
    void WriteForm(object element, string id, MarkupOptions options, IErrorContext errors);
    void WriteMeta(object element, string id, IErrorContext errors);
}

internal interface IBitMapIndex : IIdTable
{
    int GetIndex(uint key);
    uint GetValue(int index);
    /// <summary>
    /// GetValue returns a single uint for an index, while GetValues returns a List of uint for the
    /// same kind of index.
    /// </summary>
    List<uint> GetValues(int index);
    void SetValue(uint key, int value);
    /// <summary>
    /// The overloads differ only in value type, so the argument's type picks one. SetValue(k, 5)
    /// binds the int form, SetValue(k, 5u) the uint form, SetValue(k, 'a') the char form and
    /// SetValue(k, 5L) the long form.
    /// </summary>
    void SetValue(uint key, uint value);
    void SetValue(uint key, char value);
    void SetValue(uint key, long value);
}

internal interface ISelectableItem : IBinaryHolder
{
    ISelectableItem GetParent();
    /// <summary>
    /// Only a forward link is declared, through GetNext and SetNext, alongside GetParent.
    /// </summary>
    ISelectableItem GetNext();
    void SetNext(ISelectableItem next);
    bool IsSelected();
    void SetSelected(bool selected);
}
