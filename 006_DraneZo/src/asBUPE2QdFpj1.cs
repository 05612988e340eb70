#pragma warning disable
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

internal interface IValueSource2 : djl { IDocumentContext3 GetStatus(); double[] GetValues(); }
/// <summary>
/// The history is typed as LinkedList&lt;sip&gt;, so a caller can add or remove entries at either
/// end of whatever list is returned, and nothing in the signature limits that.
/// </summary>
[ComVisible(true)][InterfaceVersion(VersionKind.Version1)] internal interface IStateHolder : IDocumentInfo2 { sip GetPrimaryState(); void SetPrimaryState(sip state); sip GetSecondaryState(); void SetSecondaryState(sip state); List<ElementBinding> GetChildren(); LinkedList<sip> GetStateHistory(); bool HasKey(string key); }
internal interface ILabeled { string GetLabel(); }
/// <summary>
/// Field-only reference type: a new instance has every field at zero, and variables share one
/// instance, so a write through one is seen through all others. Timestamp, Size, Capacity,
/// Position, Length, Start and Offset are 64-bit; Version, Index, Kind, Mode, Flags and Priority
/// are 32-bit.
/// </summary>
internal sealed class PacketHeader { public int Version; public long Timestamp; public int Index; public long Size; public long Capacity; public long Position; public long Length; public long Start; public long Offset; public int Kind; public int Mode; public int Flags; public int Priority; }
/// <summary>
/// BindValue has a string overload and an object overload, so overload resolution picks the string
/// one whenever the argument's static type is string. A literal null also binds to the string
/// overload, because string is more specific than object.
/// </summary>
internal interface IConverter3 { NodeRef ConvertNode(ost source, DomDocument document); aakp ConvertElement(ost source, DomDocument document); IEventListener BindValue(xse target, string value); IEventListener BindValue(xse target, object value); }
internal interface ICounter2 { int GetCount(); void SetCount(int count); }
/// <summary>
/// Values come from declaration order, 0 through 15: Assign is 0, UnsignedRightShiftAssign is 11
/// and OrAssign is 15. Inserting or reordering members renumbers every value after that point, and
/// default(AssignOperator) is Assign.
/// </summary>
internal enum AssignOperator : int { Assign, PlusAssign, MinusAssign, TimesAssign, DivideAssign, ModuloAssign, BitwiseAndAssign, BitwiseOrAssign, BitwiseXorAssign, LeftShiftAssign, RightShiftAssign, UnsignedRightShiftAssign, ExponentiationAssign, NullishAssign, AndAssign, OrAssign }
internal interface ITextBuffer2 { int GetLength(); char CharAt(int index); ITextBuffer2 Slice(int start, int length); }
internal interface IDocumentHandler { void SetContext(rka context); rka GetContext(); irj GetOutput(); }
/// <summary>
/// Sealed and adds only one private field to its base, so any other state and behaviour must come
/// from gzl.
/// </summary>
[ComVisible(true)][WebIdl][InterfaceVersion(VersionKind.Version1)][JsName("HTMLFieldSetElement")] internal sealed class HTMLFieldSetElement : gzl { private mgg elements; }
/// <summary>
/// The three fields overlap in memory: CharValue covers bytes 0 and 1, LowByte is byte 0 and
/// HighByte is byte 1. Writing any field changes the others. On a little-endian machine, setting
/// CharValue to 0x0141 gives LowByte 0x41 and HighByte 0x01; on a big-endian machine the two bytes
/// swap roles.
/// </summary>
[StructLayout(LayoutKind.Explicit)] internal struct ByteCharUnion { [FieldOffset(1)] public byte HighByte; [FieldOffset(0)] public byte LowByte; [FieldOffset(0)] public char CharValue; }
/// <summary>
/// Implicit values run from Solid = 0 to PathGradient = 4, so a zero-initialised field reads as
/// Solid.
/// </summary>
internal enum FillStyle : int { Solid, Hatch, Texture, LinearGradient, PathGradient }
internal interface IFilter2 { bool Matches(xli item); }
internal interface IPainter { void Paint(List<rxu> items, qay context); void Apply(cpg settings); void Begin(); void End(); }
/// <summary>
/// Every concrete subclass must override Process, which receives the context object and an XmlNode
/// together.
/// </summary>
internal abstract class ElementProcessor { public abstract void Process(ozr context, System.Xml.XmlNode node); }
[InterfaceVersion(VersionKind.Version2)] internal interface IStyleFactory { IKeyedResource Create(string name, System.Drawing.Color color); }
/// <summary>
/// Because result is an out parameter, each implementation must assign it before returning, even
/// when it returns false.
/// </summary>
internal interface ITryResolver { bool TryResolve(NodeKind3 kind, object value, out zvu result); }
internal interface IFlagSet { fqq Build(bool first, bool second, bool third, bool fourth); void Clear(); bool IsEnabled(); bool IsVisible(); bool IsLocked(); void SetOptions(bof options); bool ContainsAll(Dictionary<string, ugq> items); bool IsReady(); bool IsActive(); }
/// <summary>
/// Append returns an IQueryBuilder2, so calls can be written as a chain.
/// </summary>
internal interface IQueryBuilder2 { bool Accept(wfk query, mdg<object> callback); IQueryBuilder2 Append(wfk query, object value); }
internal interface INamedItem : IDictionaryItem { string GetName(); string GetDescription(); void SetTitle(string title); string ToString(); }
internal interface ISampleTable { int GetRowCount(); int GetColumnCount(); double GetValue(int index); bool SetValue(int index, double value); bool TrySetValue(int index, double value); bool RemoveValue(int index); IDictionaryItem[] GetRows(); }
internal interface IEditorModel : IDictionaryNode, IDictionaryItem, ISceneNode { IAttributeTable GetSelection(); IDescriptor GetCursor(); void SetCursor(IDescriptor cursor); IRowSet GetCellTable(); xny GetStyle(); void SetStyle(xny style); IAttributeTable GetAnchor(); IBatchCollection GetFormat(); IDictionaryItem GetParent3(); void SetParent(IDictionaryItem parent); IAttributeTable GetFocus(); INamedObjectCollection GetLayout(); INameTable GetRange(); IAttributeTable GetCaret(); IDictionaryNode GetOwner(); IKeyedSequence GetBounds(); void SetBounds(IKeyedSequence bounds); luy GetBorder(); void SetBorder(luy border); ris GetRenderInfo(); IAttributeTable GetMargin(); void Update(luy border, bool force); void Update(byte[] data, bool force); object GetTag(); void Refresh(); void Attach(string name, IDictionaryItem item); INamedObjectCollection CreateLayout(bool create); }
internal interface ITextSplitter { bool IsEmpty(); int[][] Split(ITextBuffer2 text, string separators, string quotes, int limit); int[][] Split(ITextBuffer2 text, string separators, string quotes); }
internal interface IResourceLoader3 { IScalarValue GetResource(); float GetScale(); Stream OpenStream(string name); }
/// <summary>
/// Solve reports its outcome only through its five out parameters, so an implementation must assign
/// result, delta, errors and converged before it returns normally. The Evaluate and EvaluateRange
/// overloads differ in whether the formula arrives as a string or an IDocumentNode, and in whether
/// errors are returned through an out array.
/// </summary>
internal interface IFormulaEngine : IDictionaryNode, IDictionaryItem, ISceneNode { IDescriptor GetPrimaryRef(); IDescriptor GetSecondaryRef(); IDescriptor GetTertiaryRef(); ghk GetNameTable(); IFormContext GetCalendar(); xtx GetRegion(); IFormContext GetAlternateCalendar(); xtx GetAlternateRegion(); bool IsRecalcNeeded(); bool IsIterative(); bool IsPrecisionAsDisplayed(); void SetPrecisionAsDisplayed(bool value); bool IsDirty(); bool IsSaved(); string GetVersionText(); string GetAppName(); string GetBuildInfo(); double Evaluate(string formula, double value); double Evaluate(string formula, double value, out uss[] errors); double Evaluate(IDocumentNode formula, double value); double Evaluate(IDocumentNode formula, double value, out uss[] errors); void Solve(IDocumentNode formula, double value, out double result, out double delta, out uss[] errors, out bool converged, bool iterate); double EvaluateRange(IDocumentNode formula, int row, int column, double value); double EvaluateRange(IDocumentNode formula, int row, int column, double value, out uss[] errors); double EvaluateRange(IDocumentNode formula, int row, int column, double value, out uss[] errors, bool strict); double EvaluateChar(char symbol, double value); double GetResult(); string Format(IDocumentNode formula, bool localized); string Format(IDocumentNode formula); double Abs(double value); double Negate(double value); double Square(double value); double Reciprocal(double value); bool TryParse(aauj source, out IDocumentNode formula, IEnabled options); bool TryParse(string source, out IDocumentNode formula, IEnabled options); wpf GetErrorInfo(); void Recalculate(); void Reset(); void Compile(); bool HasErrors(); bool IsCircular(); bool IsVolatile(); bool IsArray(); }
[xch] internal interface INavigator { [JsName("plugins")] IIndexedCollection Plugins { get; } [JsName("mimeTypes")] IItemCollection2 MimeTypes { get; } [JsName("javaEnabled")] bool JavaEnabled { get; } }
/// <summary>
/// The underlying type is uint, and each value is assigned explicitly, so reordering members does
/// not change them. Unknown is zero, which makes it the value of any uninitialised field of this
/// type.
/// </summary>
internal enum PlatformVendor : uint { Macintosh = 0x4150504C, Microsoft = 0x4D534654, Solaris = 0x53554E57, Sgi = 0x53474920, Taligent = 0x54474E54, Unknown = 0x00000000 }
/// <summary>
/// Each named value is a distinct power of two, so members combine with bitwise OR: Get | Set is 6,
/// and Method | Property is 96. None is zero, so HasFlag(MemberKinds.None) is true for every value,
/// and a test for no flags has to compare against zero directly.
/// </summary>
[Flags] internal enum MemberKinds : int { None = 0, Data = 1, Get = 2, Set = 4, Init = 8, Constructor = 16, Method = 32, Property = 64 }
internal interface IAstBuilder { void AppendItems(ecv owner, List<IGraphicsNode> items); IGraphicsNode GetItem(ecv owner); qin CreateNode(awx scope, inr declaration); wtu CreateReference(awx scope, dqg target); hxy CreateBinding(qin node, sgx binding); hmg CreateSlot(qin node, rdt slot); gcc CreateCall(qin node, wdy callee, svc arguments); gcc CreateCall(qin node, wdy callee, ldd arguments); }
internal interface IPathData : IDictionaryNode, IDictionaryItem, ISceneNode { lvl GetSegments(); double[] GetXValues(); double[] GetYValues(); int GetCount(); int GetIndex(); double[] Transform(double[] values); double Transform(double value); }
/// <summary>
/// A struct with mutable fields: a PaintEntry read from a list or array is a copy, so changing
/// Target, Scale or Index on that copy leaves the stored element unchanged until the copy is
/// written back.
/// </summary>
internal struct PaintEntry { internal DrawState Target; internal float Scale; internal int Index; }
internal interface ILogSink { void LogProgress(object sender, ffe current, ffe total); void LogError(object sender, string message, Exception exception); void LogCharacter(object sender, char character, string message); void LogInfo(object sender, string message); void LogDebug(object sender, string message); }
[ComVisible(true)][InterfaceVersion(VersionKind.Version3)] internal interface ITimeoutSetting { TimeSpan GetTimeout(); void SetTimeout(TimeSpan timeout); }
/// <summary>
/// Subscript is 0, Superscript 1 and Regular 2, so a default-initialised ScriptLevel is Subscript,
/// not Regular.
/// </summary>
internal enum ScriptLevel : int { Subscript, Superscript, Regular }
internal interface IProvider2 { ILogger GetProvider(); }
[ComVisible(true)][InterfaceVersion(VersionKind.Version3)] internal interface ILayoutBox { jrf GetOffset(); void SetOffset(jrf offset); pqs GetSize(); void SetSize(pqs size); }
internal interface IEngineProvider { IFormulaEngine GetEngine(); IFormulaEngine GetSecondaryEngine(); }
internal interface IShapeRenderer { void RenderShape(oxx fill, oxx stroke, aafh shape, System.Drawing.PointF location, System.Drawing.SizeF size); }
internal interface INamedSource { void SetSource(eax source); string GetName(); }
internal interface IResolver3 { wdo Resolve(lxt key); }
/// <summary>
/// Unlike Stream.ReadByte, this ReadByte returns byte, so every result is a real value from 0 to
/// 255 and the signature has no -1 to mark the end of data. The Write overloads are chosen by the
/// argument's static type, so a char goes to Write(char), not Write(byte).
/// </summary>
internal interface IStreamWriter : IDisposable, IFileStream { byte ReadByte(); void Write(string value); void Write(byte value); void Write(byte[] buffer); void Write(char value); void Write(char[] buffer); void Write(byte[] buffer, int offset, int count); }
/// <summary>
/// The constraint allows only T0 or a type derived from or implementing T0 as the type argument, so
/// a mismatched registration fails at compile time.
/// </summary>
internal interface IRegistrationRule<T0> { void InsteadOf<TRegistrationType>() where TRegistrationType : T0; }
internal interface IIndexedSetter { void SetItem(int index, txo value); void SetItem(string name, txo value); }
/// <summary>
/// Apply is overloaded on float and LineSegment, and the argument's static type decides which one
/// runs.
/// </summary>
internal interface IValueApplier { void Apply(rpc target, float value); void Apply(rpc target, LineSegment value); }
internal interface IBytesProvider { byte[] GetBytes(jjj source); }
internal interface IEntityCollection : IChildNodeProvider, IContentNode2 { lqq<string, string> GetNameMap(); lqq<int, IChildCollection> GetIndexMap(); lqq<string, IPdfField> GetKeyMap(); List<IPdfField> GetList(); List<IStyleNode> GetItems(); IPdfField FindItem(IDictionaryNode node); }
internal interface IUpdatable { void Update(); }
/// <summary>
/// Size is an int here but a long in PacketHeader, and the two classes share no base type, so
/// moving values between them needs an explicit cast for Size.
/// </summary>
internal sealed class RecordHeader2 { public int Kind; public long Timestamp; public int Index; public int Size; public int Level; public long Offset; public long Length; }
/// <summary>
/// A subclass must implement Map, which turns a T1 into a T0, in addition to whatever zxl&lt;T0&gt;
/// requires.
/// </summary>
internal abstract class ValueMapperBase<T0, T1> : zxl<T0> { protected abstract T0 Map(T1 value); }
[ComVisible(true)][InterfaceVersion(VersionKind.Version3)] internal interface IConnectionContext : TextureHandle, IDisposable { ITransformMatrix GetSession(); void SetSession(ITransformMatrix session); gdr GetTransaction(); void SetTransaction(gdr transaction); }
/// <summary>
/// C# requires every indexer in a type to use the same IndexerName, which is why the int and long
/// indexers both carry the same name; they become overloads of one emitted member. An int argument
/// binds to the int indexer, and a long argument needs the long one.
/// </summary>
internal interface ISampleBuffer : ISizeInfo { [IndexerName("hdzg")] float this[int index] { get; set; } [IndexerName("hdzg")] float this[long index] { get; set; } }
internal interface IFlushable3 { void Reset(); void Flush(); }
internal interface IGraphicsContext3 { void Translate(float x, float y); void Save(); void DrawString(rjc font, float size, System.Drawing.FontStyle style, string text); void Restore(); void SetFont(string name); void BeginPath(); void DrawText(System.Drawing.RectangleF bounds, SpeedMode mode, string text); void DrawImage(djm image, string name); }
internal interface IRowSet { IElementNode GetRow(int index); IElementNode GetCell(int index); bool ContainsRow(int index); IElementNode GetLastRow(); INumericValue GetColumns(); }
internal interface IDocumentSource { string GetName(); void Load(Stream stream); void Close(); StateInfo GetMetadata(); void SetOptions(bld options); bool IsValid(); void SetCulture(System.Globalization.CultureInfo culture); void SetSettings(IIndexedText settings); void AddHandler(byh handler); void Register(ler item); void Register(hgc item); void RemoveHandler(byh handler); }
internal interface IVisitor2 { void Visit(vzj node, IHandlerBinder binder); void Visit(xdm node, IHandlerBinder binder); void Visit(mqa node, IHandlerBinder binder); void Visit(hys node, IHandlerBinder binder); void Visit(wzs node, IHandlerBinder binder); void Visit(zqg node, IHandlerBinder binder); }
/// <summary>
/// position is passed by ref, so an implementation of Scan can advance the caller's variable
/// directly, and the caller sees the new value after the call returns.
/// </summary>
internal interface IScanner : aaxg { bool CanScan(txo source); bool Scan(txo source, ref int position, int end); }
internal interface IAdapter { yrq Resolve(lxt key); }
/// <summary>
/// A new instance has Nodes and Context null and Depth zero, so code reading Nodes must handle the
/// null array until something assigns it.
/// </summary>
internal sealed class ParseState2 { public aamz[] Nodes; public pi Context; public int Depth; }
internal interface IAccessPolicy { bool IsAllowed(IDocumentNode node, mei[] permissions, wzj context, rjg request); }
internal interface IFactory { IKeyValueFilter Create(ItemKind kind, int options); }
internal interface ISequenceSource { void Start(); long GetPosition(); tzk GetSource(); }
internal interface IModelBuilder { brv Build(ioa node); brv Build(qka node); brv Build(yfv node); INamedContent BuildRoot(nts node); wdm BuildSection(hwj node); iko BuildGroup(HasValueBase node); bhi BuildPart(TextNode2 node); exj GetResult(); }
[InterfaceVersion(VersionKind.Version2)] internal interface IBoxFactory { ckd<abt.abu, you> Create(you type, IResourceStore store); ckd<abt.abu, you> Create(you type, string path); ckd<abt.abu, you> Create(you type, Stream stream); }
/// <summary>
/// Values are spelled out from 0 to 5, so they stay fixed even if the members are reordered.
/// NON_JOINING is zero and is therefore the default.
/// </summary>
internal enum JoiningType : int { NON_JOINING = 0, JOIN_CAUSING = 1, DUAL_JOINING = 2, LEFT_JOINING = 3, RIGHT_JOINING = 4, TRANSPARENT = 5 }
/// <summary>
/// BinaryReader and BinaryWriter write no field names or markers, so an implementation's Read must
/// consume exactly the same values, in the same order and with the same widths, as its Write
/// produced. Otherwise every value after the first mismatch is misread.
/// </summary>
internal interface IBinarySerializable { void Read(BinaryReader reader); void Write(BinaryWriter writer); }
/// <summary>
/// The indexer carries a custom IndexerName, so languages that see indexers as named members see
/// that name instead of Item. Lookup by position goes through the indexer, and lookup by name goes
/// through FindByName.
/// </summary>
internal interface INodeTable { string GetLabel(); string GetDescription(); string GetCode(); int GetCount(); [IndexerName("hdzm")] gjd this[int index] { get; } gjd FindByName(string name); }
internal interface IInvokeLogger { void LogInvoke(IHandlerBinder binder, object target, Type type); }
internal interface IPathGeometry { System.Drawing.PointF GetStartPoint(); float[] GetWeights(); jpb GetSegment(int index); System.Drawing.Drawing2D.GraphicsPath GetPath(int index); System.Drawing.RectangleF GetBounds(); System.Drawing.RectangleF GetControlBounds(); System.Drawing.Drawing2D.GraphicsPath GetOutline(); System.Drawing.PointF GetEndPoint(); System.Drawing.PointF GetCenter(); void SetCenter(System.Drawing.PointF center); void Move(float dx, float dy, bool relative); bool IsClosed(int index); yto GetMatrix(); float GetLength(int index); System.Drawing.Drawing2D.GraphicsPath GetSubPath(int start, int count); int GetIndexAt(int index); int GetPointCount(); int GetSegmentCount(int start, int end); }
/// <summary>
/// The class constraint rejects value types as T0, so only reference types can be held.
/// </summary>
internal interface ICollectionHolder<T0> : IRecordCounter<T0> where T0 : class { aen<T0> GetCollection(); void SetCollection(aen<T0> collection); }
[WebIdl][JsName("DOMRectReadOnly")] internal interface DOMRectReadOnly { [JsName("x")] double X2 { get; } [JsName("y")] double Y2 { get; } [JsName("width")] double Width3 { get; } [JsName("height")] double Height3 { get; } [JsName("left")] double Left { get; } [JsName("top")] double Top { get; } [JsName("right")] double Right { get; } [JsName("bottom")] double Bottom { get; } }
internal interface IEntryNode : IPdfElement, IDisposable { float GetOpacity(); void SetOpacity(float opacity); tug.tui GetStyleSheet(); void SetStyleSheet(tug.tui styleSheet); bool IsVisible(); void SetVisible(bool visible); string GetText(); void SetText(string text); IList<nvs> GetEntries(); void SetEntries(IList<nvs> entries); fvh GetFrame(); void SetFrame(fvh frame); IGlyphMetrics2 GetSpacing(); void SetSpacing(IGlyphMetrics2 spacing); IEntryNode Find(string name); IEntryNode Find(List<nvs> path); }
/// <summary>
/// Length and the int indexer give positional access. The IndexerName attribute changes only the
/// emitted member name, not how C# callers use the indexer.
/// </summary>
[ComVisible(true)][WebIdl][JsName("CSSValueList")][InterfaceVersion(VersionKind.Version3)] internal interface CSSValueList { [JsName("length")] int Length { get; } [IndexerName("hdzx")][JsName("item")] CssValue this[int index] { get; } }
[ComVisible(true)][WebIdl][JsName("CSSMarginRule")][InterfaceVersion(VersionKind.Version3)] internal interface CSSMarginRule : ICssRule { [JsName("name")] string Name { get; } [JsName("style")] ICSSStyleDeclaration Style { get; } }
internal interface INodeCollection { ITreeVisitor SelectNodes(jsu selector); fox GetItemAt(int index); fox GetChildAt(int index); nho GetNodeAt(int index); }
[ComVisible(true)][WebIdl][JsName("NodeFilter")][InterfaceVersion(VersionKind.Version3)] internal interface NodeFilter { [JsName("acceptNode")] short AcceptNode(DomNode node); }
internal interface IEncodingSource { string GetText(); Encoding GetEncoding(); }
/// <summary>
/// A concrete subclass must implement every abstract member of Stream as well as WriteValue, which
/// takes an int.
/// </summary>
internal abstract class CustomStream : Stream { public abstract void WriteValue(int value); }
/// <summary>
/// The char indexer and GetEntry(char) both take a character key, while GetEntryAt takes a
/// position, so keyed and positional lookups are separate members.
/// </summary>
internal interface ISpanCollection { [IndexerName("heab")] aarl this[char key] { get; } int GetLength(); aarl GetDefault(); aarl GetEntry(char key); aarl GetEntryAt(int index); IList<char> GetChars(int index); }
[ComVisible(true)][WebIdl][xch][InterfaceVersion(VersionKind.Version3)] internal interface IStyled { [JsName("style")] ICSSStyleDeclaration Style { get; } }
[ComVisible(true)][xch][InterfaceVersion(VersionKind.Version3)] internal interface IParentElement : IElementNavigation { [JsName("children")] moh Children { get; } NodeRef FirstElementChild { get; } NodeRef LastElementChild { get; } int ChildElementCount { get; } [JsName("querySelector")][NamespaceUri] NodeRef QuerySelector(string selectors); [JsName("querySelectorAll")] jam QuerySelectorAll(string selectors); }
/// <summary>
/// The delegate returns object, so the caller must cast the result to the type it expects.
/// </summary>
internal delegate object ValueFactory(any source);
/// <summary>
/// Every getter returns a float except GetZIndex, which returns an int, and GetOrigin and GetBox,
/// which return their own types.
/// </summary>
internal interface ITransformSource { igi GetOrigin(); lnt.lny GetBox(); float GetTop(); float GetRight(); float GetBottom(); float GetLeft(); float GetWidth(); float GetHeight(); float GetScale(); float GetRotation(); int GetZIndex(); }
