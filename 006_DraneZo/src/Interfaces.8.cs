/// <summary>
/// Interface contracts for the document, graphics, text, stream and container parts of the program;
/// none carries an implementation, so every behavior lives in the implementing classes. Many of
/// them pair a getter with a setter over one value. Several inherit other interfaces, so one object
/// can be used through each of those views. A few declare overload pairs that differ only by an
/// extra argument, such as an index, a settings object or an options value.
/// </summary>
internal interface IPageVisibility
{
	/// <summary>
	/// Returns a sek rather than void, so a caller can use the result right after changing
	/// visibility.
	/// </summary>
	sek SetVisible(bool visible);
	bool IsVisible();
}

internal interface IImageFitter : IMatcher
{
	bool CanFit(dll image);
	/// <summary>
	/// position is passed by ref, so the implementation can change the caller's variable; limit is
	/// passed by value next to it.
	/// </summary>
	bool TryFit(dll image, ref int position, int limit);
}

internal interface IDocumentBorders : IPdfObject
{
	INamedValue2 GetLeftBorder();
	INamedValue2 GetRightBorder();
}

/// <summary>
/// Combines a symbol map, a PDF object and node info with enumeration of string-keyed PDF objects,
/// so an implementation can be walked with foreach as key/value pairs.
/// </summary>
internal interface IDocumentResources : ISymbolMap, IPdfObject, INodeInfo, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
	tuz GetFonts();
	ColorSpace GetImages();
	IPathSource GetColorSpaces();
	IRealProperty GetProperties();
	IActivatable GetShadings();
}

internal interface IContentBuilder
{
	qrm Build(osz source);
}

/// <summary>
/// Compression and encryption are two separate flags, each with its own getter and setter.
/// </summary>
internal interface IStreamSettings : ITreeWalker2, IMarker, System.IDisposable
{
	bool IsCompressed();
	void SetCompressed(bool compressed);
	bool IsEncrypted();
	void SetEncrypted(bool encrypted);
}

/// <summary>
/// No member takes arguments, so any coordinates or path data must come from state held by the
/// implementation.
/// </summary>
internal interface IPathDrawing
{
	void MoveTo();
	void LineTo();
	void CurveTo();
	void ClosePath();
	void StrokePath();
}

internal interface IIndexSearch
{
	/// <summary>
	/// The bool reports the outcome, and index is by ref, so it can carry a value in and a result
	/// out.
	/// </summary>
	bool TryFindIndex(swo item, ref int index);
}

internal interface ITextEncodingSource
{
	string GetText();
	System.Text.Encoding GetEncoding();
}

internal interface ISizeProvider3
{
	System.Drawing.SizeF GetSize();
	void SetSize(System.Drawing.SizeF size);
}

/// <summary>
/// Every path operation takes an fhy, and the two glyph operations take the same ylp, so preparing
/// glyphs and drawing them are separate calls.
/// </summary>
internal interface IGraphicsSurface : IStyleable
{
	void DrawImage(ixz image);
	void FillPath(fhy path);
	void StrokePath(fhy path);
	void ClipPath(fhy path);
	void DrawPath(fhy path);
	void ReleasePath(fhy path);
	void PrepareGlyphs(ylp glyphs);
	void DrawGlyphs(ylp glyphs);
}

/// <summary>
/// GetOrigin returns a PointF, and Translate and Reset are the only members here that change state;
/// every other member only reads a page value.
/// </summary>
internal interface IPageContext
{
	jyg<IBinaryContent> GetContents();
	soz GetMediaBox();
	ozu GetCropBox();
	jqp GetResourcesDict();
	jpz GetGroup();
	ctg GetUserUnit();
	kts GetTrimBox();
	tzh GetBleedBox();
	xrl GetArtBox();
	System.Drawing.PointF GetOrigin();
	void Translate(float x, float y, bool relative);
	void Reset();
}

internal interface ITitleSetter
{
	void SetTitle(string title);
}

internal interface IValueHolder6
{
	ISizedElement GetValue();
	void SetValue(ISizedElement value);
}

/// <summary>
/// Hands out and takes a whole Stack&lt;double&gt;; whether the stack is shared with the caller or
/// copied depends on the implementation.
/// </summary>
internal interface IOperandStack
{
	System.Collections.Generic.Stack<double> GetOperands();
	void SetOperands(System.Collections.Generic.Stack<double> operands);
}

/// <summary>
/// Extends ICloneable and also declares a Clone overload taking an IMatrixTransform2, so
/// implementers supply both the parameterless ICloneable.Clone and this one.
/// </summary>
internal interface IGraphicsState5 : ICursor2, IPositionedObject, System.ICloneable, System.IDisposable
{
	double GetLineWidth();
	void SetLineWidth(double width);
	double GetMiterLimit();
	void SetMiterLimit(double limit);
	double GetFlatness();
	void SetFlatness(double flatness);
	IExtendedObject GetDashPattern();
	void SetDashPattern(IExtendedObject pattern);
	double GetCharacterSpacing();
	void SetCharacterSpacing(double spacing);
	DraneZo.Text.TextRenderingMode GetRenderingMode();
	void SetRenderingMode(DraneZo.Text.TextRenderingMode mode);
	double GetWordSpacing();
	void SetWordSpacing(double spacing);
	double GetHorizontalScaling();
	void SetHorizontalScaling(double scaling);
	IMatrixTransform2 GetFillColor();
	IMatrixTransform2 GetStrokeColor();
	object GetTag();
	void SetTag(object tag);
	/// <summary>
	/// Takes and returns an IMatrixTransform2, unlike ICloneable.Clone, which returns object.
	/// </summary>
	IMatrixTransform2 Clone(IMatrixTransform2 transform);
}

internal interface IIntArrayProvider2 : IFilterSpec
{
	int[] GetIntArray();
}

internal interface IFontInfo3
{
	xu GetFontFile();
	string GetFontName();
	bool IsEmbedded();
}

internal interface IFormField3
{
	jv GetFieldValue();
	ListContainer GetFieldType();
	bool IsReadOnly();
	void SetReadOnly(bool readOnly);
}

internal interface IDocumentSaver2
{
	/// <summary>
	/// Takes a CancellationToken, so a caller can ask the save to stop.
	/// </summary>
	void SaveAsync(ByteSource source, jzy[] options, IGraphicsCanvas canvas, System.Threading.CancellationToken cancellationToken);
}

internal interface IAttachmentInfo
{
	string GetFileName();
	bool IsHidden();
	oxp GetFileSpec();
	byte[] GetContentBytes();
}

internal interface IGlyphInfo
{
	char GetChar();
	Measurement GetFontRef();
	kkm GetPosition();
	double GetAdvance();
	int GetCode();
	int GetFlags();
}

internal interface IEnabledState
{
	bool IsEnabled();
}

internal interface IItemCollection
{
	System.Collections.Generic.List<IRenderable2> GetItems();
	void AddItem(IRenderable2 item);
}

/// <summary>
/// GetService&lt;T&gt; returns object, not T, so callers cast the result themselves.
/// </summary>
internal interface IServiceLocator : aaei, wuk
{
	object GetService<T>();
	bool IsRegistered();
}

/// <summary>
/// Declares Add and Remove next to enumeration, so implementations are collections that can be
/// changed.
/// </summary>
internal interface IReadOnlyCollection<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
	void Add(T item);
	void Remove(T item);
}

internal interface IArgumentList
{
	string[] GetArguments();
	string GetCommandName();
}

internal interface IObjectSink
{
	void Accept(object value);
}

internal interface IComparableToken
{
	bool Matches(ExtraFlags flags);
	ExtraFlags GetToken();
}

internal interface ILedgerItems
{
	System.Collections.Generic.List<ITaskSource> GetLedgers();
	void AddLedger(ITaskSource ledger);
}

internal interface IScalarSource : System.IDisposable
{
	double GetScalar();
	void SetScalar(double value);
	int GetWidth();
	int GetHeight();
	bool IsValid();
	ColorSpace GetImages();
}

internal interface INameSetter
{
	void SetName(string name);
}

internal interface IPixelBlock : IStyleContext2
{
	/// <summary>
	/// Takes the size, color space, bits per component and raw bytes together, and returns a new
	/// IPixelBlock built from them.
	/// </summary>
	IPixelBlock CopyBlock(int width, int height, ColorSpace colorSpace, int bitsPerComponent, byte[] data);
}

internal interface IResourceRecord
{
	PdfTokenType GetHeader();
	string GetLabel();
	void SetLabel(string label);
	System.Collections.Generic.List<long> GetOffsets();
	/// <summary>
	/// Offsets are handled as a whole List&lt;long&gt; in both directions.
	/// </summary>
	void SetOffsets(System.Collections.Generic.List<long> offsets);
}

internal interface ILabelSource
{
	System.Collections.Generic.IReadOnlyList<LinkMatch> GetMatches();
}

/// <summary>
/// Both overloads report success through the bool and return node, options and an error string as
/// out values; the second one adds a zwi settings argument.
/// </summary>
internal interface IParserResult
{
	bool TryParse(string text, INamedResourceMap resources, FontEmbedMode embedMode, bool strict, bool preserve, out ITextNode node, out IFormattingOptions options, out string error);
	bool TryParse(string text, INamedResourceMap resources, FontEmbedMode embedMode, bool strict, bool preserve, zwi settings, out ITextNode node, out IFormattingOptions options, out string error);
}

internal interface IContentScope : IStyleContext2
{
	INamedResourceMap GetRoot();
	IPdfObject GetParent();
	System.Collections.Generic.List<IContentParser> GetChildren();
	void SetParent(IPdfObject parent);
	void SetRoot(INamedResourceMap root);
}

/// <summary>
/// PeekChar takes an offset and Advance takes a count, so looking ahead and moving forward are
/// separate calls.
/// </summary>
internal interface ICharStream
{
	bool IsEnd();
	char PeekChar(int offset);
	void Advance(int count);
}

/// <summary>
/// Holds a stream, a text reader, password strings, document metadata and an open flag; it is
/// IDisposable, so its owner should dispose it when done.
/// </summary>
internal interface IStreamSource : System.IDisposable
{
	System.IO.TextReader GetTextReader();
	System.IO.Stream GetStream();
	void SetStream(System.IO.Stream stream);
	string GetPassword();
	void SetPassword(string password);
	string GetOwnerPassword();
	void SetOwnerPassword(string password);
	string GetTitle();
	void SetTitle(string title);
	string GetAuthor();
	void SetAuthor(string author);
	string GetEncoding();
	void SetEncoding(string encoding);
	bool IsOpen();
	void SetOpen(bool open);
}

internal interface IMarker2
{
	bool IsMarked();
}

/// <summary>
/// Gives both indexed access and enumeration, plus ToArray and the three changing operations Add,
/// Remove and RemoveAt.
/// </summary>
internal interface IIndexedCollection4 : System.Collections.Generic.IEnumerable<IXmpNode>, System.Collections.IEnumerable
{
	int GetCount();
	/// <summary>
	/// IndexerName sets the indexer's name in metadata to Item, which is also the name C# uses by
	/// default.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	IXmpNode this[int index]
	{
		get;
	}
	IXmpNode[] ToArray();
	void Add(IXmpNode node);
	void Remove(IXmpNode node);
	void RemoveAt(int index);
}

internal interface IVectorMath2
{
	/// <summary>
	/// Add returns a new Result, while Transform writes into a target Result that the caller passes
	/// in.
	/// </summary>
	Result Add(Result left, Result right);
	void Transform(Result source, Result matrix, Result target);
}

internal interface IOrderedItem : IXmpNode, gqa
{
	bool IsOrdered();
}

internal interface IItemList2
{
	System.Collections.Generic.List<IRenderable2> GetItems();
	void AddItem(IRenderable2 item);
}

internal interface IFileWriter
{
	fvi GetOutput();
	void Write(string path);
	void Write(System.IO.Stream stream);
}

/// <summary>
/// Extends IDocumentElement, which already inherits qfn, and also lists qfn directly.
/// </summary>
internal interface IListOperations : IDocumentElement, qfn
{
	System.Collections.Generic.List<IStateSource> Process(System.Collections.Generic.List<IStateSource> states);
	/// <summary>
	/// Process, CanProcess and Slice each take the same List&lt;IStateSource&gt;; the overloads
	/// with an int index add a position inside that list.
	/// </summary>
	System.Collections.Generic.List<IStateSource> Process(System.Collections.Generic.List<IStateSource> states, int index);
	string GetName(vti value);
	void SetValue(vti key, abf value);
	bool CanProcess(System.Collections.Generic.List<IStateSource> states);
	bool CanProcess(System.Collections.Generic.List<IStateSource> states, int index);
	System.Collections.Generic.List<IStateSource> Slice(System.Collections.Generic.List<IStateSource> states, int start, int count);
}

internal interface IExpressionNode
{
	bool IsConstant();
	Result GetOperand();
	void SetOperand(Result operand);
	bbn GetOperator();
	IDocumentVisitor2 GetResultType();
	Result Evaluate();
	Result Combine(Result other);
	/// <summary>
	/// Invoke takes a component, a bbn operation and a Result array, and returns nothing.
	/// </summary>
	void Invoke(BaseComponent component, bbn operation, Result[] arguments);
}

internal interface IRecordHandler
{
	void Handle(ProductBase record);
	string GetKey();
}

/// <summary>
/// One Visit overload per node type, eleven in all; adding a node type means adding an overload
/// here and in every implementer.
/// </summary>
internal interface IVisitor5
{
	void Visit(aacz node);
	void Visit(trm node);
	void Visit(gls node);
	void Visit(orr node);
	void Visit(mnz node);
	void Visit(icc node);
	void Visit(gzw node);
	void Visit(xoe node);
	void Visit(nsv node);
	void Visit(oxw node);
	void Visit(dsr node);
}

internal interface ITextRangeSource : ICounterState
{
	ICounterSet GetStart(int index);
	ICounterSet GetEnd(int index);
	IDocumentSource GetSource();
	/// <summary>
	/// Text can be taken either by int positions or by two ICounterSet values, such as those
	/// returned by GetStart and GetEnd.
	/// </summary>
	string GetText(int start, int end);
	string GetText(ICounterSet start, ICounterSet end);
}

/// <summary>
/// IMapContainer below declares a subset of these members, ResolveMap and GetInstance, with the
/// same two base interfaces, but neither interface inherits the other.
/// </summary>
internal interface IContainer : aaei, wuk
{
	object Resolve<T>();
	object ResolveMap<TKey, TValue>();
	int GetIndex(string name);
	void SetIndex(int index);
	bool Contains(string name);
	object GetInstance();
}

internal interface IInitializable
{
	void Initialize();
}

internal interface IMapContainer : aaei, wuk
{
	object ResolveMap<TKey, TValue>();
	object GetInstance();
}

internal interface IStrokeSettings
{
	hgs GetStrokeColor();
	void SetStrokeColor(hgs color);
	hgs GetFillColor();
	void SetFillColor(hgs color);
	float GetWidth();
	void SetWidth(float width);
	bool IsVisible();
	void SetVisible(bool visible);
	/// <summary>
	/// SetDashes takes either a list of tokens or one token.
	/// </summary>
	void SetDashes(System.Collections.Generic.List<Token> dashes);
	void SetDashes(Token dash);
	hrg GetCap();
	void SetJoin(Token join);
}

internal interface IServiceHost : System.IServiceProvider, System.IDisposable
{
	opd GetServices();
}

internal interface IQueryProvider
{
	aaia GetQueryable();
	System.Func<object, System.Collections.Generic.IEnumerable<string>> GetKeySelector();
}

internal interface IHandlerRegistry
{
	void Register(NodeVisitAction action);
}

internal interface IDrawingSession : IStreamSession, System.IDisposable
{
	void Begin(StyleDeclaration declaration);
	ICssDeclaration GetContext();
	void Flush();
	void Flush(PseudoElementType pseudoElement);
	void End();
}

internal interface IFontMapper
{
	void Map(IFormattingOptions source, IFormattingOptions target, INodeInfo info);
	void Map(qjg source, qjg target);
	System.Collections.Generic.Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> GetFontMap();
}

/// <summary>
/// A tree node contract: children are reached through GetChildren, SetChildren, AddElement and
/// RemoveElement, and GetParent, GetLevel and IsRoot describe its position in the tree.
/// </summary>
internal interface IDocumentElement : qfn
{
	void AddElement(IDocumentElement element);
	IDocumentElement GetParent();
	void Clear();
	bzl GetStyle();
	bool IsVisible();
	void SetVisible(bool visible);
	aoh GetAttribute(aoh attribute);
	void SetAttribute(aoh attribute);
	int GetLevel();
	int GetIndex();
	bool IsRoot();
	bool IsEmpty();
	void Bind(IResultReader<vti> reader, qtj context);
	bool HasIndex(int index);
	System.Collections.Generic.List<IDocumentElement> GetChildren();
	bool IsLocked();
	void RemoveElement(IDocumentElement element);
	void SetChildren(System.Collections.Generic.List<IDocumentElement> children);
	System.Collections.Generic.List<IStateSource> Collect(qtj context, int depth);
	System.Collections.Generic.List<IStateSource> Slice(System.Collections.Generic.List<IStateSource> states, int start);
	int GetFirstIndex();
	int GetLastIndex();
	bool IsSelected();
	bool IsHidden();
	bool IsFrozen();
	LayoutBase2 GetState();
	vti GetValue(vti key);
	void Reset();
	bool IsActive();
	bool IsEnabled();
	bool IsExpanded();
	/// <summary>
	/// The longer Collect overload adds a Stack of elements as the path, a vti key and an origin
	/// element to the context and depth of the shorter one.
	/// </summary>
	System.Collections.Generic.List<IStateSource> Collect(qtj context, int depth, System.Collections.Generic.Stack<IDocumentElement> path, vti key, IDocumentElement origin);
}

internal interface INodeTransform
{
	INodeTransform Inverse();
	INodeTransform Compose(INodeTransform other);
	fly Apply(System.Xml.XmlNode node);
}

internal interface IBindingTarget
{
	void Bind(IDocumentContext4 context);
	void Bind(IDocumentContext4 context, qm options);
}

internal interface IUnitInfo
{
	string GetName();
	jxh GetBase();
	zhn GetScale();
}

internal interface IDisposalState
{
	bool IsDisposed();
	void MarkDisposed();
}

internal interface ITypeConverter
{
	/// <summary>
	/// The fallback delegate takes the same node and target type as TryConvert, so an
	/// implementation can pass on cases it does not handle; the bool reports whether result holds a
	/// value.
	/// </summary>
	bool TryConvert(INodeProvider2 node, System.Type targetType, System.Func<INodeProvider2, System.Type, object> fallback, out object result);
}

/// <summary>
/// T is limited to reference types by the class constraint.
/// </summary>
internal interface IListSource<T> : IRecycler<T> where T : class
{
	vor<T> GetList();
	void SetList(vor<T> list);
}

internal interface IDeviceHost
{
	void Open();
	void Close();
	void Reset();
	void Start();
}

internal interface IExpressionEvaluator2
{
	object Invoke(aavl expression, object[] arguments);
	/// <summary>
	/// Create takes a parent evaluator and a fixed list of size, count, spacing, naming and style
	/// values, and returns object.
	/// </summary>
	object Create(IExpressionEvaluator2 parent, float size, int count, float spacing, string name, string family, string style, float scale, bool bold);
}

internal interface IRenderContext3
{
	IResourceFactory CreateResource(LockTarget target, ulo options);
	IStreamSession GetBrush(Element2 element);
	IStreamSession GetBrush(LockTarget target);
	IStyleSheetCollection2 GetPen(LockTarget target);
	IPresentationOptions GetCanvas();
	IObjectWriter GetFontCache();
	IEmitter GetImageCache();
}

internal interface IStreamOpener
{
	MarkupDocument Open(System.IO.Stream stream, string baseUri, ner options);
	MarkupDocument Open(string path, string baseUri, ner options);
}

internal interface IPropertyWriter2
{
	void Write(IElementVisitor4 visitor);
}

internal interface IEntryCollector
{
	void Add(INodeProvider2 node);
	void Add(IEventHandler handler);
}

internal interface IFailureHandler
{
	object Handle(int code, System.Exception exception);
}

internal interface IResourceLoader3
{
	string ReadText(string name);
	byte[] ReadBytes(string name);
	[osm(true)]
	byte[] ReadBytesSafe(string name);
	/// <summary>
	/// Loads a Font2 by name, size and System.Drawing.FontStyle, next to plain text and byte reads
	/// by name.
	/// </summary>
	Font2 LoadFont(string name, float size, System.Drawing.FontStyle style);
}

internal interface IDictionaryBuilder
{
	apd Build(System.Collections.Generic.Dictionary<string, string> values);
}

internal interface IStartable
{
	void Start();
}
