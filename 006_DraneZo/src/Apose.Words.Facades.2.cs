/*
 * Declares contracts only: interfaces, two abstract classes, a delegate, a data class and an enum,
 * with no method bodies, so behaviour comes from the implementers. IShapeBuilder and
 * IDocumentBuilder refer to each other: IShapeBuilder extends IDocumentBuilder, and
 * IDocumentBuilder.GetPath returns an IShapeBuilder. That lets a caller move from a document-level
 * builder into path drawing and back through the inherited accessors. Most getters take no
 * arguments, so any selection they make rests on the implementer's own state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

/// <summary>
/// Combines several base interfaces and enumerates string-keyed IPdfObject pairs. Its five
/// accessors take no key, so fetching one entry by name has to go through the enumeration.
/// </summary>
internal interface IElementCollection : BorderStyle2, IPdfObject, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfObject>>
{
	IElementHandle GetFirst();
	IImageSource3 GetLast();
	IMappingSource GetByName();
	IMatrix2 GetNames();
	IReferenceObject GetValues();
}

internal interface IAttributeResolver
{
	/// <summary>
	/// The two overloads differ only in the type of the ref state. Because state is passed by ref,
	/// an implementation can replace the caller's variable, not just change the object it points
	/// to.
	/// </summary>
	bool TryResolve(ElementNode node, ref IStateHolder4 state);
	bool TryResolve(ElementNode node, ref IAttributeState state);
}

/// <summary>
/// Describes one member with a mix of read-only facts (name, value type, read-only flag) and
/// get/set pairs for declaring type, order and style.
/// </summary>
internal interface IMetadataProvider
{
	string GetName();
	bool IsReadOnly();
	Type GetValueType();
	Type GetDeclaringType();
	void SetDeclaringType(Type type);
	int GetOrder();
	void SetOrder(int order);
	ScalarStyle GetStyle();
	void SetStyle(ScalarStyle style);
	/// <summary>
	/// Constrained to Attribute subclasses, so non-attribute types are rejected at compile time.
	/// </summary>
	T GetAttribute<T>() where T : Attribute;
	IValueProvider2 GetValueProvider(object target);
	void SetValue(object target, object value);
}

internal interface IValueFactory
{
	object CreateValue(Type type);
}

/// <summary>
/// Every method returns IShapeBuilder, so drawing steps chain, for example
/// builder.SetWidth(2).CurveTo(...).Fill().
/// </summary>
internal interface IShapeBuilder : IDocumentBuilder
{
	IShapeBuilder Close();
	IShapeBuilder Fill();
	/// <summary>
	/// The six doubles form three coordinate pairs: (x1, y1), (x2, y2) and (x3, y3).
	/// </summary>
	IShapeBuilder CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
	IShapeBuilder Rotate(double angle);
	IShapeBuilder AddPaint(PaintSpec paint);
	IShapeBuilder AddClip(ClipSpec clip);
	IShapeBuilder Scale(double factor);
	/// <summary>
	/// Takes the dash lengths together with a phase offset into that pattern.
	/// </summary>
	IShapeBuilder SetDash(double[] pattern, double phase);
	IShapeBuilder AddStroke(StrokeSpec stroke);
	IShapeBuilder SetWidth(double width);
	IShapeBuilder SetFont(string fontName);
}

internal interface IRegistrationBinder<T>
{
	/// <summary>
	/// The constraint requires TRegistrationType to derive from or implement T.
	/// </summary>
	void InsteadOf<TRegistrationType>() where TRegistrationType : T;
}

internal interface IBitmapSource
{
	int GetWidth();
	int GetHeight();
	Bitmap GetBitmap();
	void SetBitmap(Bitmap bitmap);
	PixelFormat GetPixelFormat();
	/// <summary>
	/// Unlock takes no argument, so an implementation has to keep the BitmapData returned here
	/// until Unlock is called.
	/// </summary>
	BitmapData Lock();
	long GetPosition();
	void SetPosition(long position);
	void Unlock();
	void Combine(int row, ushort[] indices, byte[] first, byte[] second);
	/// <summary>
	/// Both halves come back as out arrays, so the caller does not allocate them.
	/// </summary>
	void Split(int row, out byte[] first, out byte[] second);
	void Write(byte[] data);
	void Release();
}

/// <summary>
/// Restricted to reference types and layered on IPool&lt;T&gt;, adding replaceable item and
/// selection holders.
/// </summary>
internal interface ITrackedCollection<T> : IPool<T> where T : class
{
	ItemSet<T> GetItems();
	void SetItems(ItemSet<T> items);
	Selection<T> GetSelection();
	void SetSelection(Selection<T> selection);
}

/// <summary>
/// Disposable, so callers should release it once verification is done. Verify reports the outcome
/// as a bool instead of throwing.
/// </summary>
internal interface ISignatureVerifier : IDisposable
{
	bool Verify(byte[] data, byte[] signature);
	DraneZo.Security.SignatureAlgorithmType GetAlgorithm();
	int GetKeySize();
}

[ComVisible(true)]
[ComponentFlags(SpecLevel.Full)]
internal interface IPathContext2
{
	bool IsEmpty();
	void Close();
	float GetX();
	void SetX(float x);
	float GetY();
	void SetY(float y);
	float GetWidth();
	void SetWidth(float width);
	float GetHeight();
	void SetHeight(float height);
	float GetAngle();
	void SetAngle(float angle);
	float GetScale();
	void SetScale(float scale);
	float[] GetDashes();
	/// <summary>
	/// These transforms use float geometry. TransformPoints returns nothing, so its results can
	/// only come back through the passed array or the context's own state.
	/// </summary>
	PointF TransformPoint(PointF point);
	void TransformPoints(PointF[] points);
	RectangleF TransformRect(RectangleF rect);
	/// <summary>
	/// Each drawing call has an overload with and without PathOptions.
	/// </summary>
	void MoveTo(float x, float y, PathOptions options);
	void MoveTo(float x, float y);
	void LineTo(float x, float y, PathOptions options);
	void LineTo(float x, float y);
	void AddPath(IPathContext2 path, PathOptions options);
	void AddPath(IPathContext2 path);
	void Translate(float dx, float dy);
	void AddArc(float angle, PathOptions options);
	void AddArc(float angle);
	void AddCurve(float tension, PointF point, PathOptions options);
	void AddCurve(float tension, PointF point);
	void Reset();
	IPathContext2 Clone();
	bool IsClosed();
}

internal interface IFormatConverter
{
	object Convert(object value, Type targetType, IFormatProvider provider);
	/// <summary>
	/// TryConvert returns the converted value through an out parameter and reports success as a
	/// bool.
	/// </summary>
	bool TryConvert(object value, Type targetType, IFormatProvider provider, out object result);
}

internal interface IStateSource
{
	bool IsReady();
	bool IsBusy();
	BorderStyle2 GetBorderStyle();
}

internal interface ITextRenderer
{
	void MoveTo(float x, float y);
	void BeginText();
	void SetFont(FontSource font, float size, FontStyle style, string name);
	void EndText();
	void ShowText(string text);
	void NewLine();
	void DrawTextBox(RectangleF box, TextBoxOptions options, string text);
	void DrawImage(ImageResource image, string name);
}

internal interface IInputSink
{
	void Accept(InputEvent inputEvent);
}

internal delegate T TransformHandler<T>(TransformArgs<T> args);

/// <summary>
/// Abstract, so every concrete subclass must supply GetName.
/// </summary>
internal abstract class ContentNodeBase : ValueSetterBase
{
	internal abstract string GetName();
}

internal interface IParserContext
{
	IContentReader GetReader();
	IContentWriter GetWriter();
	IScope GetScope();
	/// <summary>
	/// The metrics come back through an out parameter, and the bool reports whether they were
	/// found.
	/// </summary>
	bool TryGetMetrics(ICompressionFactory compression, ILayerFactory layers, char character, IRenderContext2 context, out ITextMetrics3 metrics);
}

internal interface IEnvironmentInfo
{
	PlatformId GetPlatform();
	RuntimeId GetRuntime();
	ProductVersion GetVersion();
	HostInfo GetHost();
}

internal interface IDocumentBuilder
{
	IElementBuilder GetPage();
	IContentBuilder GetFont();
	ITransformChain GetColor();
	IParentBuilder GetParent();
	IShapeBuilder GetPath();
	IFontBuilder GetImage();
	IImageDecoder GetText();
	IBorderBuilder GetBorder();
	IElementBuilder CreatePage(bool append);
	IElementBuilder BuildList(List<IChannel> channels);
}

/// <summary>
/// Public mutable fields with no initializers, so Name and Properties are null until a caller
/// assigns them.
/// </summary>
internal sealed class ResourceEntry2
{
	public string Name;
	public Dictionary<string, string> Properties;
}

/// <summary>
/// Any is 0, so default(ScalarStyle) and any uninitialized field of this type mean Any.
/// </summary>
internal enum ScalarStyle : int
{
	Any = 0,
	Plain = 1,
	SingleQuoted = 2,
	DoubleQuoted = 3,
	Literal = 4,
	Folded = 5,
}

internal interface IValueHolder4
{
	object GetValue();
	void Accept(IObjectReceiver receiver);
}

/// <summary>
/// Script binding names are given per member. Length and the Item index are both uint, so negative
/// indices cannot be expressed.
/// </summary>
[Legacy]
[Binding("DOMRectList")]
internal interface IDomRectList
{
	[Binding("length")]
	uint Length
	{
		get;
	}
	[Binding("item")]
	IDomRect Item(uint index);
}

internal interface IXmpValueCollection : IXmpValue, IXmlNodeHandler, IItemList, IEnumerable<IXmpValue>
{
	XmpValueKind GetKind();
	void SetKind(XmpValueKind kind);
	DraneZo.XmpValue[] ToArray2();
	void Add(string value);
}

internal interface IObjectFactory
{
	/// <summary>
	/// The fallback factory is passed alongside the request, so an implementation can hand off
	/// types it does not create itself.
	/// </summary>
	object Create(ObjectScope scope, Type type, ObjectOptions options, IObjectFactory fallback);
}

internal interface IFontMapper
{
	void MapFont(DraneZo.Text.Font source, DraneZo.Text.Font target);
	bool HasMappings();
	IFontMapping GetMapping();
}

internal abstract class RendererBase
{
	/// <summary>
	/// Abstract factory method: each subclass builds its IStyleInfo from compression, layer and
	/// script options.
	/// </summary>
	internal abstract IStyleInfo CreateRenderer(ICompressionFactory compression, ILayerFactory layers, IScriptOptions options);
}
