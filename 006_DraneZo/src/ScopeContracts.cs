/*
 * Declares the shared contracts and plain data types for scope-building code. Nothing here has a
 * method body, so all behavior comes from the classes that implement these interfaces or derive
 * from ScopeBase.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// A builder is also an INode and an IDisposable, so it must be disposed. Each Scope overload
/// returns IScopeBuilder, which lets calls be chained.
/// </summary>
internal interface IScopeBuilder : INode, IDisposable
{
    IScopeBuilder Scope(ScopeRequest request);

    IScopeBuilder Scope(ScopeRequest request, bool first);

    IScopeBuilder Scope(ScopeRequest request, bool first, bool second);

    IEnumerable<INode> ChildScopes();

    IGradientBuffer CurrentState();

    void ApplyFlags(bool first, bool second);

    void ApplyOptions(ScopeOptions options);

    IEnumerable<Tuple<ScopeKey, INode>> PairScopes(ScopeKey key);
}

internal delegate void ScopeAction<T>(T value);

/// <summary>
/// Holds public mutable counters that callers update directly. Most tick fields pair with a count
/// of the same prefix, but DisposeTicks has no count.
/// </summary>
internal sealed class ScopeCounters
{
    public int CreatedCount;
    public long CreatedTicks;
    public int ReusedCount;
    public long ReusedTicks;
    public long OpenTicks;
    public long CloseTicks;
    public long LayoutTicks;
    public long RenderTicks;
    public long DisposeTicks;
    public int OpenCount;
    public int CloseCount;
    public int LayoutCount;
    public int RenderCount;
}

/// <summary>
/// Concrete subclasses must supply Name.
/// </summary>
internal abstract class ScopeBase : ElementVisitor
{
    internal abstract string Name();
}

internal interface IScopeContext
{
    ILogSink GetLogger();

    MemberKinds GetClock();

    ListSlotStore GetConfig();

    bool IsActive();

    ICacheStore GetCache();

    IServiceRegistry GetServices();
}

[ComVisible(true)]
[ComVisibleWrapper]
[Attribute2(IAttributeValue2.Value3)]
internal interface IEventFactory
{
    [BindingName("createEvent")]
    EventHandle CreateEvent(string type);
}

internal interface IShortSink
{
    void Write(short value);
}

internal interface IStreamReader
{
    bool ReadChunk(int size, Stream stream);
}

internal interface IBoundsAdjuster
{
    /// <summary>
    /// Location and size are passed by ref, so an implementation can change both in place. The bool
    /// return reports the outcome.
    /// </summary>
    bool TryAdjustBounds(ref PointF location, ref SizeF size);
}

internal interface IItemProcessor
{
    void Process(List<ItemRecord2> items, ItemContext context);

    void Fail(ErrorInfo error);

    void Reset();

    void Flush();
}

internal interface IFullScope : INodeLink2, IPage, IContentNode2
{
    IRenderSurface2 GetRequest();

    IDocumentSource GetResult();

    IHandleSource GetHandle();
}

internal interface IPosition
{
    int X();

    int Y();

    string Title();

    string Label();
}

[Exposed]
[BindingName("Console")]
internal interface Console2
{
    [BindingName("log")]
    void Log(object[] args);
}

/// <summary>
/// As a struct it is copied by value, and its default is Priority 0, Level 0 and IsEnabled false.
/// </summary>
internal struct ScopeFlags
{
    public short Priority;
    public sbyte Level;
    public bool IsEnabled;
}
