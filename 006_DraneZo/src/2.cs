/*
 * Declares internal contracts for drawing, glyph layout, stream sources, logging, URL query
 * parameters and resource lookup, along with two plain data holders and two delegates. The two
 * classes only hold public fields: there is no constructor and no validation. The interfaces and
 * delegates only fix signatures, so no state or call order is set by the code here. Several
 * interfaces build on one another, as IFrameSurface does by extending IStrokeSurface.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DraneZo;

/// <summary>
/// Groups an array of TextItem values with a TableHeader and an int count. Every member is a public
/// mutable field, so a new instance holds default values (Count is 0) until a caller fills it in.
/// </summary>
internal sealed class ObjectTable
{
    public TextItem[] Items;
    public TableHeader Header;
    /// <summary>
    /// Count is a field of its own and is not derived from Items.Length, so the class keeps no rule
    /// linking the two.
    /// </summary>
    public int Count;
}

/// <summary>
/// The where clause limits T to Factory or a type derived from it, so a type such as
/// ResultFactory&lt;string&gt; does not compile.
/// </summary>
internal delegate IFactoryResult<T> ResultFactory<T>(Factory factory) where T : Factory;

/// <summary>
/// Draw picks its target either by a uint code or by an Operand, each with or without DrawOptions.
/// Only the Operand overloads take FillOptions, and DrawAndFill has the same four parameters as the
/// widest Draw overload.
/// </summary>
internal interface IDrawingCommands
{
    void Draw(IDocumentContext3 context, uint code);
    void Draw(IDocumentContext3 context, uint code, DrawOptions options);
    void Draw(IDocumentContext3 context, Operand operand);
    void Draw(IDocumentContext3 context, Operand operand, DrawOptions options);
    void Draw(IDocumentContext3 context, Operand operand, FillOptions fill, DrawOptions options);
    void DrawAndFill(IDocumentContext3 context, Operand operand, FillOptions fill, DrawOptions options);
}

internal interface IBinaryPayload
{
    byte[] GetPayload();
    void SetPayload(byte[] payload);
    PdfObjectKind GetHeader();
}

/// <summary>
/// BeginRead returns an IAsyncResult, while EndRead takes the Context again and returns nothing.
/// Clone returns IStreamSource3, so a copy can go anywhere the original is accepted.
/// </summary>
internal interface IStreamSource3
{
    ContentReader GetReader();
    string GetSourceName();
    bool CanRead();
    bool CanSeek();
    void AddListener(IStreamListener listener);
    void RemoveListener(IStreamListener listener);
    IAsyncResult BeginRead(Context context);
    void EndRead(Context context);
    void Rewind();
    void SetItems(List<IDocumentNode> items);
    void WriteTo(Document2 document);
    bool IsComplete();
    bool IsBusy();
    Operator GetOperator(int index);
    IStreamSource3 Clone();
}

/// <summary>
/// It extends IDocumentContext5, and GetChildren returns IDocumentContext5 items, so one paragraph
/// list can appear among another list's children.
/// </summary>
internal interface IParagraphList : IDocumentContext5
{
    List<IDocumentContext5> GetChildren();
    List<IFieldNode> GetLines();
    List<IFieldNode> GetLines(LineFilter filter);
    List<Word> GetWords();
}

internal interface ITextSink
{
    void WriteLine(string text);
    void WriteText(string text);
}

internal interface IBindingWriter
{
    void Write(IRegistrar registrar, object value, Type type);
}

[ComVisible(true)]
[Scriptable]
[SvgElement("UrlSearchParams")]
[ElementKind(ApiLevel.Level3)]
internal interface IUrlSearchParams : IEnumerable<string[]>, System.Collections.IEnumerable
{
    [SvgElement("append")]
    void Append(string name, string value);

    [SvgElement("delete")]
    void Delete(string name);

    [SvgElement("get")]
    string Get(string name);

    [SvgElement("getAll")]
    IList<string> GetAll(string name);

    [SvgElement("has")]
    bool Has(string name);

    [SvgElement("set")]
    void Set(string name, string value);

    [SvgElement("sort")]
    void Sort();
}

/// <summary>
/// Both overloads return results only through out parameters: width, height, a GlyphPosition array
/// and a truncated flag. The first overload adds a trailing measureOnly bool.
/// </summary>
internal interface IGlyphLayout
{
    void Layout(IDocumentContext3 context, GlyphRun run, double size, out double width, out double height, out GlyphPosition[] positions, out bool truncated, bool measureOnly);
    void Layout(IDocumentContext3 context, GlyphRun run, double size, out double width, out double height, out GlyphPosition[] positions, out bool truncated);
}

internal sealed class TableEntry
{
    /// <summary>
    /// Offset is a long while Length is an int, so an offset may go past int.MaxValue
    /// (2,147,483,647) but a length may not.
    /// </summary>
    public long Offset;
    public int Length;
    public byte[] Data;
    public int Tag;
}

internal interface IResourceLoader
{
    LoadedResource Load(ResourceRequest request);
}

internal interface IFontLookup
{
    XPathResult Evaluate(string expression, ElementSpec spec, IXPathNSResolver resolver);
    /// <summary>
    /// ResolveFont returns the IXPathNSResolver type that Evaluate takes as its resolver argument.
    /// </summary>
    IXPathNSResolver ResolveFont(ChildNode node);
}

[ComVisible(true)]
[ElementKind(ApiLevel.Level3)]
internal interface IColorStop
{
    System.Drawing.Color GetColor();
    void SetColor(System.Drawing.Color color);
    float GetOffset();
    void SetOffset(float offset);
}

[ComVisible(true)]
[ElementKind(ApiLevel.Level3)]
internal interface IFrameSurface : ISurface, IStrokeSurface, Glyph, IDisposable
{
    System.Drawing.RectangleF GetBounds();
    void SetBounds(System.Drawing.RectangleF bounds);
    float GetOpacity();
    void SetOpacity(float opacity);
}

internal interface IMathOperator : IOperator
{
    bool IsInRange(double value);
    double Apply(double value);
}

internal interface ILogSink2
{
    void LogPair(object source, FaceHandle first, FaceHandle second);
    void LogError(object source, string message, Exception exception);
    void LogChar(object source, char character, string message);
    void LogMessage(object source, string message);
    void LogWarning(object source, string message);
}

internal interface IRecordSet
{
    string GetTypeName();
    void SetTypeName(string typeName);
    short GetVersion();
    void SetVersion(short version);
}

internal interface IResourceCollection
{
    IPdfPage[] GetImages();
    DraneZo.Text.Font[] GetFonts();
}

internal interface IIdList : IPageCollection
{
    int[] GetIds();
}

internal interface ITransformOwner : Glyph, IDisposable
{
    IPathBuilder3 TransformMatrix
    {
        get;
        set;
    }

    object GetNative();
}

internal delegate void ActionHandler2();
