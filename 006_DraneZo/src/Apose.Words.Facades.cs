/*
 * Declares contracts with no bodies for layout geometry, package entries, events, document state
 * and a host window, plus enums of property keys and alignment. IGraphicsLayout addresses its
 * items by integer index and reports the total through GetCount. Its Read*Range methods accept a
 * caller buffer and return an array. IWindowHost extends IServiceProvider and IDisposable and can
 * create a nested scope of the same type, so each scope it returns is itself disposable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;

internal interface IGraphicsLayout
{
	GraphicsPath GetOutlinePath(int index);
	GraphicsPath GetClipPath(int index);
	RectangleF GetBounds(int index);
	IMeasurement GetMeasurement();
	int GetIndex(int index);
	/// <summary>
	/// Takes a start index, a count and an optional caller buffer, and returns an array.
	/// ReadFloatRange follows the same shape for floats.
	/// </summary>
	int[] ReadIntRange(int start, int count, int[] buffer);
	PointF GetOrigin(int index);
	float[] ReadFloatRange(int start, int count, float[] buffer);
	Matrix GetTransform(int index);
	GraphicsPath GetFillPath(int index);
	RectangleF GetTotalBounds();
	void SetOrigin(int index, PointF origin);
	void SetTransform(int index, Matrix transform);
	void SetVisible(int index, bool visible);
	bool IsVisible(int index);
	int GetCount();
	GraphicsPath CreatePath();
	GraphicsPath CreatePathAt(float x, float y);
	RectangleF GetClipBounds();
	RectangleF MeasureBounds(IMeasurable item);
}

/// <summary>
/// Both enumerable and disposable. AddEntry accepts content as either a Stream or a byte array.
/// </summary>
internal interface IPackageReader : IEnumerable<INamedWeight>, IDisposable
{
	CompressionLevel OpenEntry();
	void ReadEntry(CompressionLevel level);
	INamedWeight AddEntry(string name, string contentType, Stream content);
	INamedWeight AddEntry(string name, string contentType, byte[] content);
	void Load(Stream stream);
}

internal interface IElementMapper
{
	IMessageSink2 MapElement(ISourceElement element);
}

internal interface ITextNormalizer
{
	string Normalize(string text);
}

/// <summary>
/// Keys run from 0 to 42 with no gaps. X is 0, so default(TextStyleProperty) means X.
/// </summary>
internal enum TextStyleProperty : int
{
	X = 0,
	Y = 1,
	LeftMargin = 2,
	FirstLineLeftMargin = 3,
	RightMargin = 4,
	TopMargin = 5,
	BottomMargin = 6,
	Width = 7,
	Height = 8,
	FontFace = 9,
	FontSize = 10,
	FontStyle = 11,
	HorizontalAlignment = 12,
	VerticalAlignment = 13,
	LineInterval = 14,
	TabPosition = 15,
	ListNumberPosition = 16,
	ListTextPosition = 17,
	ListLevel = 18,
	ListStartAt = 19,
	ListStyleName = 20,
	ListNumberFormat = 21,
	Color = 22,
	CellSpacing = 23,
	Font = 24,
	ZId = 25,
	TabsPositions = 26,
	FirstLineHeight = 27,
	Superscript = 28,
	WordSpacing = 29,
	LetterSpacing = 30,
	ElementID = 31,
	Invisible = 32,
	YScale = 33,
	LayerId = 34,
	LayerAngle = 35,
	OverflowHeight = 36,
	ShiftY = 37,
	CorrectionY = 38,
	BaseLine = 39,
	Highlight = 40,
	Right = 41,
	LineHeightCorrection = 42,
}

internal delegate bool ComparisonHandler(long first, long second, string context);

/// <summary>
/// Automatic is 0, so an unset alignment reads as Automatic.
/// </summary>
internal enum CellVerticalAlignment : int
{
	Automatic = 0,
	Top = 1,
	Center = 2,
	Baseline = 3,
	Bottom = 4,
}

internal interface IMessageSink
{
	void WriteMessage(string message);
	void WriteWarning(string message);
}

/// <summary>
/// Bound to "NodeFilter", with AcceptNode exposed as "acceptNode". The verdict is returned as a
/// short rather than a bool.
/// </summary>
[ComVisible(true)]
[Legacy]
[Binding("NodeFilter")]
[ComponentFlags(SpecLevel.Full)]
internal interface INodeFilter
{
	[Binding("acceptNode")]
	short AcceptNode(IDocumentNode4 node);
}

internal interface IMarkupVisitor
{
	void Visit(IMarkupNode node);
}

internal interface IPropertyBag
{
	string GetName();
	IPropertyDescriptor GetDescriptor();
	/// <summary>
	/// Keys and values are both object, so key equality depends on each key type's Equals and
	/// GetHashCode.
	/// </summary>
	void SetAll(Dictionary<object, object> values);
	void SetValue(object key, object value);
	Dictionary<object, object> GetAll();
	object GetValue(object key);
}

/// <summary>
/// Implements IVisitable&lt;ChangeRecord&gt; through an abstract Accept, so each subclass decides
/// how it drives the visitor.
/// </summary>
internal abstract class ChangeSetBase : IVisitable<ChangeRecord>
{
	public abstract void Accept(IVisitor<ChangeRecord> visitor);
}

internal interface IPageLayout
{
	void Layout(List<LayoutItem> items, LayoutContext context);
	void AddBlock(TextBlock block);
	void Reset();
	void Complete();
}

internal interface IHasPendingChanges : IAnnotationGroup, ITrackable
{
	bool HasPendingChanges();
}

internal interface ITextProvider
{
	string GetText();
}

/// <summary>
/// Extends IIndexedValues with notification callbacks. Several come in overloaded pairs, such as
/// OnAdd with and without a notify flag.
/// </summary>
internal interface IEventSink : IIndexedValues
{
	void OnAdd(AddedItem item, bool notify);
	void OnAdd(AddedItem item);
	void OnRemove(RemovedItem item);
	void OnUpdate(UpdatedItem item);
	void OnCreate(object value);
	void OnReplace(ReplacedItem item);
	void OnDelete(object value);
	void OnItems(object owner, INameList<object> items);
	void OnItemsRemoved(INameList<object> items);
	void OnAttach(AttachInfo info);
	void OnDetach(DetachInfo info);
	void OnFocus(FocusInfo info);
	void OnBlur(BlurInfo info);
	void OnNotify(NotifyKind kind, object value, bool flag);
	void Flush();
	void OnBatch(INameList<object> items);
	void OnNamedValue(string name, object value);
	void OnStart(OperationInfo operation);
	void OnStop(OperationInfo operation);
	void OnCommit(CommitInfo info);
	void OnOpen(SessionInfo session);
	void OnClose(SessionInfo session);
	void OnEvent(NotifyKind kind, object value);
	void Dispose();
}

internal interface IDocumentNode3 : IColorPropertyHolder
{
	IStyleData GetStyle();
	void SetStyle(IStyleData style);
	IParentNode GetParent();
	INodeChildren GetChildren();
	void SetChildren(INodeChildren children);
	bool IsEnabled();
	void SetEnabled(bool enabled);
	AttributeSet GetAttributes();
	void SetAttributes(AttributeSet attributes);
	IDocumentNode3 Clone();
}

internal interface IElementFactory2
{
	/// <summary>
	/// Eight overloads: each of four definition types takes either a name or an IStreamFactory.
	/// </summary>
	IElement CreateElement(ElementContext context, TextDefinition definition, string name);
	IElement CreateElement(ElementContext context, TextDefinition definition, IStreamFactory streams);
	IElement CreateElement(ElementContext context, ImageDefinition definition, string name);
	IElement CreateElement(ElementContext context, ImageDefinition definition, IStreamFactory streams);
	IElement CreateElement(ElementContext context, TableDefinition definition, string name);
	IElement CreateElement(ElementContext context, TableDefinition definition, IStreamFactory streams);
	IElement CreateElement(ElementContext context, ChartDefinition definition, string name);
	IElement CreateElement(ElementContext context, ChartDefinition definition, IStreamFactory streams);
}

internal interface IDocumentState2
{
	/// <summary>
	/// The snapshot comes from StateStore.Snapshot, while the current DocumentState is read and
	/// replaced through its own getter and setter.
	/// </summary>
	StateStore.Snapshot GetSnapshot();
	DocumentState GetCurrent();
	void SetCurrent(DocumentState state);
}

[ComVisible(true)]
[ComponentFlags(SpecLevel.Full)]
internal interface IWindowHost : IServiceProvider, IDisposable
{
	ISecurityContext Security
	{
		get;
	}
	/// <summary>
	/// CreateScope returns another IWindowHost, which is also disposable, so each scope needs
	/// disposing on its own.
	/// </summary>
	IWindowHost CreateScope();
	IContext ActiveDocument
	{
		get;
	}
	IBrowserWindow Window
	{
		get;
	}
	IResultFactory Network
	{
		get;
	}
	IDomImplementation DOMImplementation
	{
		get;
	}
}
