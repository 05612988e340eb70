/*
 * Declares contracts and small data holders for a document and rendering layer. These include
 * overloaded attribute factories and renderers, DOM-style element navigation, handler and object
 * factories, session and signature accessors, and a compression-level enum. No method here has a
 * body, so call order and behaviour belong to implementers. The only state is the public fields of
 * ItemPair, BoundsNode and BaseContext, which any holder of a reference can reassign.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal interface IElementFactory2
{
    /// <summary>
    /// Each spec type has two overloads, one taking an inline string and one taking a
    /// ResourceLocator, so the argument's static type picks the form at compile time.
    /// </summary>
    OperationResult CreateAttribute(RemoteStreamReader reader, AttributeSpec spec, string value);
    OperationResult CreateAttribute(RemoteStreamReader reader, AttributeSpec spec, ResourceLocator locator);
    OperationResult CreateAttribute(RemoteStreamReader reader, ImageSpec spec, string value);
    OperationResult CreateAttribute(RemoteStreamReader reader, ImageSpec spec, ResourceLocator locator);
    OperationResult CreateAttribute(RemoteStreamReader reader, LinkSpec spec, string value);
    OperationResult CreateAttribute(RemoteStreamReader reader, LinkSpec spec, ResourceLocator locator);
    OperationResult CreateAttribute(RemoteStreamReader reader, StyleSpec spec, string value);
    OperationResult CreateAttribute(RemoteStreamReader reader, StyleSpec spec, ResourceLocator locator);
}

internal interface IRenderer2
{
    /// <summary>
    /// The overloads differ only in the second argument. CreateValues yields an INamedValues that
    /// fits the fourth overload.
    /// </summary>
    void Render(RenderTarget target);
    void Render(RenderTarget target, IExtendedObject source);
    void Render(RenderTarget target, IContentElement element);
    void Render(RenderTarget target, INamedValues values);
    INamedValues CreateValues(IFormattingOptions options, IExtendedObject source);
    int GetCount();
}

/// <summary>
/// Key and Value are typed object, so value types stored here are boxed. Position is a plain int
/// with no range enforced.
/// </summary>
internal sealed class ItemPair
{
    public object Key;
    public object Value;
    public int Position;
}

/// <summary>
/// QuerySelector returns one Element2, while QuerySelectorAll returns an IResourceHandle, so the
/// two differ in result type and not only in count.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[JsAccess(JsExposureKind.All)]
internal interface IElementNode2 : IElementNavigation
{
    [CssName("children")]
    IHtmlCollection Children
    {
        get;
    }

    Element2 FirstElementChild
    {
        get;
    }

    Element2 LastElementChild
    {
        get;
    }

    int ChildElementCount
    {
        get;
    }

    [CssName("querySelector")]
    [CssSelector]
    Element2 QuerySelector(string selectors);

    [CssName("querySelectorAll")]
    IResourceHandle QuerySelectorAll(string selectors);
}

internal interface ITypeResolver4
{
    Type ResolveType(string name);
}

/// <summary>
/// Declares no members beyond these two public fields, so subclasses and any holder can replace
/// Context or Settings at any time.
/// </summary>
internal abstract class BaseContext : ContextBase
{
    public IContextData Context;
    public ContextSettings Settings;
}

internal interface IHandlerFactory
{
    IHandler CreateHandler(HandlerOptions options);
    IHandler CreateHandler(HandlerOptions options, HandlerArgs args);
    IHandler CreateHandler(HandlerHost host, string name, HandlerOptions options, HandlerArgs args);
}

/// <summary>
/// The four edges are independent ints, so nothing here keeps Right at or above Left. Parent links
/// only upward, so a chain can be walked toward its root but not down.
/// </summary>
internal sealed class BoundsNode
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Level;
    public string Label;
    public BoundsNode Parent;
}

internal interface IObjectFactory
{
    object CreateObject(Type type);
}

[JsAccess(JsExposureKind.Members)]
internal interface IScopedResource : IDisposable
{
    IScope GetScope();
}

internal interface IExceptionHandler
{
    /// <summary>
    /// Follows the Try pattern. Because result is an out parameter, every implementation must
    /// assign it on each path, including when it returns false.
    /// </summary>
    bool TryHandle(ReadContext context, Exception exception, out HandlerResult result);
}

/// <summary>
/// Several names share a value: None and Level0 are 0, BestSpeed and Level1 are 1, Default and
/// Level6 are 6, and BestCompression and Level9 are 9. Which name Enum.ToString picks for a shared
/// value is not defined, so compare values, not names.
/// </summary>
internal enum ZlibLevel : int
{
    None = 0,
    Level0 = 0,
    BestSpeed = 1,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Default = 6,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
    BestCompression = 9,
    Level9 = 9,
}

internal interface ISessionState
{
    /// <summary>
    /// text is passed by ref, so an implementation can replace the caller's string variable as well
    /// as return the split lines.
    /// </summary>
    List<string> ReadLines(ref string text, LineSplitter.SplitMode mode);
    void SetLines(List<string> lines);
    string Format(string name, string value);
    void Reset();
    void Bind(string name, ComponentBase4 component);
    string Resolve(string name, string value);
    string Encode(string name, string value);
    string GetTitle();
    void SetTitle(string title);
    SessionSettings GetSettings();
    void SetSettings(SessionSettings settings);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    void SetVisible(bool visible);
    bool IsVisible();
    void SetLocked(bool locked);
    void SetActive(bool active);
    void SetReadOnly(bool readOnly);
    void Attach(ISessionOwner owner);
    void Detach();
    IList<Token> GetItems();
    void AddItem(Token token);
    string GetName();
    IFactory GetContext();
    void Register(string name, List<string> values);
    bool IsDirty();
    void SetDirty(bool dirty);
    bool IsLoaded();
    void SetLoaded(bool loaded);
    DateTime GetTimestamp();
    void SetTimestamp(DateTime timestamp);
    SessionCache GetCache();
}

internal interface IDigitalSignature
{
    DraneZo.DigestHashAlgorithm GetHashAlgorithm();
    void SetHashAlgorithm(DraneZo.DigestHashAlgorithm algorithm);
    string GetReason();
    string GetLocation();
    bool IsValid();
    DraneZo.Forms.SignHash GetSignHash();
    void SetSignHash(DraneZo.Forms.SignHash signHash);
    /// <summary>
    /// The result nests a list of byte arrays inside an outer list, so each outer entry can hold
    /// several raw responses.
    /// </summary>
    IList<List<byte[]>> GetOcspResponses(Stream stream, string password, DraneZo.OcspSettings settings);
    bool Validate(byte[] data, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}

internal interface IProgressSink : ILogSink
{
    /// <summary>
    /// OnError accepts only IOException, so other exception types cannot be routed through this
    /// sink.
    /// </summary>
    void OnError(object sender, IOException exception);
    void OnProgress(object sender, int progress);
}

internal delegate void CompletionHandler();

internal interface IProcessor
{
    /// <summary>
    /// Arrays are reference types, so writes an implementation makes to values are visible to the
    /// caller after the call.
    /// </summary>
    void Process(float[] values, FloatArrayCallback callback, IVectorMath math);
}

internal interface IPathBuilder7
{
    bool IsValid();
    PathData Transform(PathData path, string source, string target);
    /// <summary>
    /// indices is jagged, so each inner array may have its own length.
    /// </summary>
    PathData TransformPath(PathData path, int[][] indices, string source, string target);
}

internal interface IAttributeInfo
{
    string GetName();
    bool IsRequired();
    Type GetValueType();
    Type GetDeclaringType();
    void SetValueType(Type type);
    int GetOrder();
    void SetOrder(int order);
    ScalarStyle GetMetadata();
    void SetMetadata(ScalarStyle style);
    /// <summary>
    /// The constraint limits T to Attribute subclasses.
    /// </summary>
    T GetAttribute<T>() where T : Attribute;
    ITypeDescriptor ReadValue(object target);
    void WriteValue(object target, object value);
}
