/*
 * Declares contracts only, with no implementation and no shared state: a document-operations
 * interface, small interfaces for elements, event registration, text and attribute visiting, a
 * Stream subclass, a byte-backed token enum, and a COM-visible file list. Any order of calls
 * between these members is left to implementers.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each method from ReadFlag through Reset takes an IByteWriter first and has an Async twin below
/// with the same parameters, where long becomes Task&lt;long&gt; and void becomes Task. A signature
/// change to one must be repeated on its twin.
/// </summary>
internal interface IDocumentOperations
{
    long ReadFlag(IByteWriter param0, bool param1);
    long ReadByName(IByteWriter param0, string param1);
    long ReadByPath(IByteWriter param0, string param1);
    long ReadSize(IByteWriter param0);
    long ReadDouble(IByteWriter param0, double param1);
    long ReadInt64(IByteWriter param0, long param1);
    /// <summary>
    /// Both Nullable&lt;int&gt; parameters let callers pass null in place of a number.
    /// </summary>
    long OpenDetailed(IByteWriter param0, string param1, bool param2, bool param3, IEncryptionSettings param4, Nullable<int> param5, Nullable<int> param6);
    long Open(IByteWriter param0, string param1);
    long ReadText(IByteWriter param0, string param1);
    long ReadRange(IByteWriter param0, int param1, int param2);
    void WriteStream(IByteWriter param0, System.IO.Stream param1);
    long ReadLength(IByteWriter param0);
    void Flush(IByteWriter param0);
    long ReadPosition(IByteWriter param0);
    void Close(IByteWriter param0);
    long ReadIntRange(IByteWriter param0, int param1, int param2);
    void Reset(IByteWriter param0);
    System.Threading.Tasks.Task<long> ReadFlagAsync(IByteWriter param0, bool param1);
    System.Threading.Tasks.Task<long> ReadByNameAsync(IByteWriter param0, string param1);
    System.Threading.Tasks.Task<long> ReadByPathAsync(IByteWriter param0, string param1);
    System.Threading.Tasks.Task<long> ReadSizeAsync(IByteWriter param0);
    System.Threading.Tasks.Task<long> ReadDoubleAsync(IByteWriter param0, double param1);
    System.Threading.Tasks.Task<long> ReadInt64Async(IByteWriter param0, long param1);
    System.Threading.Tasks.Task<long> OpenDetailedAsync(IByteWriter param0, string param1, bool param2, bool param3, IEncryptionSettings param4, Nullable<int> param5, Nullable<int> param6);
    System.Threading.Tasks.Task<long> OpenAsync(IByteWriter param0, string param1);
    System.Threading.Tasks.Task<long> ReadTextAsync(IByteWriter param0, string param1);
    System.Threading.Tasks.Task<long> ReadRangeAsync(IByteWriter param0, int param1, int param2);
    System.Threading.Tasks.Task WriteStreamAsync(IByteWriter param0, System.IO.Stream param1);
    System.Threading.Tasks.Task<long> ReadLengthAsync(IByteWriter param0);
    System.Threading.Tasks.Task FlushAsync(IByteWriter param0);
    System.Threading.Tasks.Task<long> ReadPositionAsync(IByteWriter param0);
    System.Threading.Tasks.Task CloseAsync(IByteWriter param0);
    System.Threading.Tasks.Task<long> ReadIntRangeAsync(IByteWriter param0, int param1, int param2);
    System.Threading.Tasks.Task ResetAsync(IByteWriter param0);
    /// <summary>
    /// The members from IsEnabled through Refresh take an ITextReader in place of an IByteWriter,
    /// and none of them has an Async counterpart.
    /// </summary>
    bool IsEnabled(ITextReader param0);
    string GetTitle(ITextReader param0);
    string GetName(ITextReader param0);
    void Activate(ITextReader param0);
    /// <summary>
    /// Returns a nullable value, so implementers may return null in place of a number.
    /// </summary>
    Nullable<double> GetOpacity(ITextReader param0);
    string GetValue(ITextReader param0);
    string GetLabel(ITextReader param0);
    /// <summary>
    /// Follows the Try pattern, and the language requires every implementation to assign both out
    /// values before returning, even when it returns false.
    /// </summary>
    bool TryGetSize(ITextReader param0, out int param1, out int param2);
    ReaderItem GetItem(ITextReader param0, long param1);
    void Select(ITextReader param0);
    void Hide(ITextReader param0);
    void Show(ITextReader param0);
    void Focus(ITextReader param0);
    /// <summary>
    /// Returns two ints through out parameters instead of a result, so each implementation must
    /// assign both of them.
    /// </summary>
    void GetPosition(ITextReader param0, out int param1, out int param2);
    void Refresh(ITextReader param0);
    /// <summary>
    /// Passing modes are mixed here. param1 and param3 are ref, so callers must initialize them and
    /// may see them changed. param2 is out and needs no starting value.
    /// </summary>
    void Transform(string param0, ref string param1, out string param2, ref bool param3);
    bool Matches(ObjectKind param0, ObjectKind param1, int param2);
}
internal interface INamedItem
{
    string GetItemName();
}
/// <summary>
/// Adds an abstract SetLength(int) beside Stream's SetLength(long). A call with an int argument
/// binds to this overload, and concrete subclasses must still implement every abstract member of
/// Stream.
/// </summary>
internal abstract class StreamWithPosition : System.IO.Stream
{
    public abstract void SetLength(int param0);
}
internal interface IElement
{
    IElement Clone();
    string GetTagName();
    int GetChildCount();
    bool IsVisible();
    IDocumentNode2 GetStyle();
    double GetWidth();
    bool IsEmpty();
    /// <summary>
    /// Returns a concrete Dictionary keyed by int, so implementers cannot return some other
    /// IDictionary type.
    /// </summary>
    System.Collections.Generic.Dictionary<int, AttributeEntry> GetAttributeMap();
    double GetLeft();
    double GetTop();
    IMatrixTransform GetParent();
    IMatrixTransform GetNextSibling();
    ElementOwner GetOwner();
    double GetScrollX();
    double GetScrollY();
    ElementRect GetRect();
    IValueReader GetNodeAt(int param0);
}
internal interface IEventHandlerRegistry
{
    void Register(object param0, EventHandlerInfo param1);
}
/// <summary>
/// ComVisible(true) exposes this interface to COM clients.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Config(ElementFlags.Basic)]
internal interface IDocumentNode3
{
    SourceLocation GetStyleSheet();
    CharStream GetDocumentLocation();
    NavigationHistory GetHistory();
    Node GetNavigator();
    void Attach(ComponentBase param0);
    void AttachEvent(Node4 param0);
}
/// <summary>
/// Backed by byte, so every value must fit between 0 and 255. Extension sits at 255, the top of
/// that range, and leaves 12 through 254 unnamed.
/// </summary>
internal enum TokenType2 : byte
{
    Unknown = 0,
    BooleanLiteral = 1,
    EOF = 2,
    Identifier = 3,
    Keyword = 4,
    NullLiteral = 5,
    NumericLiteral = 6,
    Punctuator = 7,
    StringLiteral = 8,
    RegularExpression = 9,
    Template = 10,
    BigIntLiteral = 11,
    Extension = 255,
}
internal interface ITextSetter
{
    void SetText(string param0);
    string GetText();
}
internal interface IAttributeVisitor
{
    void Visit(AttributeContext param0, CssStyleDeclaration param1);
}
/// <summary>
/// Enumerable over IFileEntry both generically and non-generically, with positional access through
/// the indexer.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[DomName("FileList")]
[Config(ElementFlags.All)]
internal interface IFileList : System.Collections.Generic.IEnumerable<IFileEntry>, System.Collections.IEnumerable
{
    /// <summary>
    /// IndexerName sets only the compiled property name to FileAt instead of Item, and C# callers
    /// still write list[i]. DomName gives the script name item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("FileAt")]
    [DomName("item")]
    IFileEntry this[int param0] { get; }
}
