/*
 * Declares a wide set of small contracts shared across the program. They include abstract bases
 * such as AttributeSet, ActionBinder, Pipeline, Processor, DescriptorBase and RangePair, and
 * single-purpose interfaces for resolving, loading, formatting, reading, sampling and notifying.
 * There is also one plain data holder, CheckpointState. Members here declare signatures only, so
 * behaviour comes from the implementing types, while these signatures fix what those types accept
 * and return.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal abstract class AttributeSet
{
    public abstract bool HasKey(string key);
    public abstract AttributeSet WithPrefix(string prefix);
    public abstract bool SetFlag(string key, bool value);
    public abstract bool IsEmpty();
    public abstract bool IsReadOnly();
    public abstract uint GetCapacity();
    public abstract void SetCapacity(uint capacity);
    /// <summary>
    /// The indexer and WithPrefix both return another AttributeSet, so callers can step from one
    /// set into another. The index is a uint, the same unsigned type used by GetCapacity and
    /// SetCapacity, so a negative position cannot be passed at all.
    /// </summary>
    public abstract AttributeSet this[uint index]
    {
        get;
    }
    public abstract object GetValue();
}

internal interface IResourceProvider
{
    IMeasurementValue GetBundle();
    float GetScale();
    Stream OpenResource(string name);
}

internal interface IDocumentState
{
    PageInfo GetPageInfo();
    DocumentMetadata GetMetadata();
    bool IsDirty();
    bool IsValid();
    void Validate();
}

internal interface IValueResolver
{
    /// <summary>
    /// Follows the Try pattern: the bool result reports whether a value was found, and the value
    /// itself comes back through the out parameter. The fallback delegate takes an IResultSource
    /// and a Type, matching the first two arguments, so an implementation can pass them on to it.
    /// </summary>
    bool TryResolve(IResultSource source, Type type, Func<IResultSource, Type, object> fallback, out object value);
}

internal abstract class ActionBinder
{
    public abstract void Bind(BindingContext context);
    /// <summary>
    /// The four protected Subscribe overloads cover handlers with zero, one, two and three
    /// arguments. Bind is the only public member, so code outside the class hierarchy can reach
    /// subscriptions only through it.
    /// </summary>
    protected abstract void Subscribe(BindingContext context, string name, Action action);
    protected abstract void Subscribe<T1>(BindingContext context, string name, Action<T1> action);
    protected abstract void Subscribe<T1, T2>(BindingContext context, string name, Action<T1, T2> action);
    protected abstract void Subscribe<T1, T2, T3>(BindingContext context, string name, Action<T1, T2, T3> action);
}

internal interface IConverter2
{
    ServiceLocator Convert(ConversionSource source);
}

internal interface IStreamSource3
{
    Stream GetStream();
    void SetStream(Stream stream);
}

internal interface ILengthProvider
{
    double GetLength();
}

internal interface IReader
{
    bool TryRead(InputBuffer buffer, ref int position);
}

internal interface IConfigurable
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
    ConfigOptions GetOptions();
    void SetOptions(ConfigOptions options);
    object GetTag();
}

internal interface IApplicable
{
    void Apply(ApplyTarget target);
}

internal interface INamedLoader<T>
{
    OptionalValue<T> Load(string name);
}

internal sealed class CheckpointState
{
    /// <summary>
    /// Both fields are public and have no initializers, so a new CheckpointState holds null for
    /// each until a caller assigns them. Readers of CheckpointValues must therefore allow for a
    /// dictionary that was never set.
    /// </summary>
    public string CheckpointFile;
    public Dictionary<string, string> CheckpointValues;
}

internal interface IComponentHost
{
    HostConfiguration Configure(bool enableScripts, bool enableStyles, bool enableImages, bool enableFrames);
    void Reset();
    bool IsReady();
    bool IsActive();
    bool IsComplete();
    void Notify(ComponentEvent componentEvent);
    bool Validate(Dictionary<string, ComputedStyle> styles);
    bool IsOpen();
    bool IsClosed();
}

internal interface IFormatter
{
    string Format(object value, FormatOptions options);
}

internal interface IResourceHandle2 : INodeTree2, IShapeNode, IDisposable
{
    bool IsBusy();
    void SetBusy(bool busy);
    bool IsClosed();
    void SetClosed(bool closed);
}

internal interface IFileStore : ICryptoHandler
{
    Stream OpenFile(string path);
    void WriteFile(Stream stream);
}

internal abstract class Pipeline : PipelineBase
{
    public abstract bool IsClosed();
    public abstract PipelineSource GetSource();
}

internal interface IExecutable
{
    void Execute();
}

internal interface ISampler
{
    bool HasNext();
    IDocumentSession GetItem(int index);
    Tuple<int, IDocumentSession> FindNearest(float position);
    float GetWeight(int index);
    float Scale(float value);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Full)]
internal abstract class Processor
{
    public abstract bool CanProcess(IDataBinding binding);
}

internal interface IEntryCollection
{
    List<EntryItem> GetEntries();
    void SetEntries(List<EntryItem> entries);
}

internal interface IRangeChecker
{
    bool IsInRange(int start, int end);
}

internal interface ISupportCheck
{
    bool IsSupported();
}

internal interface IRegistry
{
    void Register(Registration registration);
    List<IMeasure> GetRegistrations();
}

internal interface IValueSlot
{
    IGraphicsContext3 GetValue();
    IGraphicsContext3 SwapValue(IGraphicsContext3 value);
}

/// <summary>
/// The constraint TResult : TSource means the result type must be TSource itself or a type derived
/// from it or implementing it, so any result can be stored back in a TSource variable. For example,
/// ValueTransform&lt;object, string&gt; compiles, but ValueTransform&lt;string, object&gt; does
/// not.
/// </summary>
internal delegate TResult ValueTransform<TSource, TResult>(TSource value) where TResult : TSource;

internal interface INotifiable
{
    void Notify(object sender);
}

internal abstract class DescriptorBase : ValueBase
{
    /// <summary>
    /// Using abstract override turns these inherited members back into abstract ones. Every
    /// non-abstract subclass must then supply its own Label, Update, ParseIndex and ToString,
    /// including ToString, which object already implements.
    /// </summary>
    public abstract override string Label();
    public abstract override void Update(IGraphicsState3 state);
    public abstract override int ParseIndex(string value);
    public abstract override string ToString();
}

internal interface IReferenceResolver
{
    IEventRegistry2 Resolve(ReferenceKey key);
}

internal interface IBufferedStream : INodeTree2, IShapeNode, IDisposable
{
    StreamAccessor GetReader();
    StreamAccessor GetWriter();
}

internal abstract class RangePair
{
    public abstract RangeBound GetLower();
    public abstract RangeBound GetUpper();
}

internal interface IBlockWriter : IReaderLoader
{
    void WriteBlock(int index, byte[] data);
}

internal interface IBindable<T> : IIndexed2<T> where T : class
{
    BindingEntry<T> GetBinding();
    void SetBinding(BindingEntry<T> binding);
}

internal interface IKnotProvider : ICurveSource
{
    IDomNode2 GetCurve();
    double[] GetKnots();
}

internal interface IServiceResolver : IVariableStore, IServiceRegistry
{
    object Resolve<T>();
    bool HasServices();
}

internal interface ITrigger
{
    void Fire(object argument);
}

internal interface IEditSession
{
    SelectionInfo GetSelection();
    void Prepare();
    void Finish();
    void SetDirty(bool dirty);
}

internal interface IShortBuffer : ICounterSource
{
    /// <summary>
    /// Two indexers are declared, one taking int and one taking long, and the compiler picks
    /// between them from the static type of the index. A long index can express positions beyond
    /// int.MaxValue.
    /// </summary>
    short this[int index]
    {
        get;
        set;
    }
    short this[long index]
    {
        get;
        set;
    }
}
