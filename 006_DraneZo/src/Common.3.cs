/*
 * Declares delegate and interface contracts shared across the program, with no implementations:
 * counters, cursors, loggers, buffers, factories and simple value providers. Nothing here holds
 * state or fixes a call order; those rules belong to the implementing classes. Several interfaces
 * pair a getter with a setter, or offer overloads that differ only by one extra argument.
 */
using System.Collections.Generic;
using System.IO;

internal delegate bool StringMatchHandler(string value, string pattern);

internal delegate IByteCursor ValueCallback2(double x, double y, object[] arguments, object state);

internal interface ICounterState
{
    void Clear();

    int Advance(int step);

    int GetCount();

    int GetLevel();

    void Restore(int level);

    /// <summary>
    /// Parameterless overload of Restore(int); the interface does not say which level it returns
    /// to.
    /// </summary>
    void Restore();

    void Push(int value);

    void Pop(int count);

    int GetIndex();

    string GetName();
}

/// <summary>
/// Generic holder that combines the reset and finalize contracts it inherits with a getter for the
/// current T.
/// </summary>
internal interface IValueHolder3<T> : IResettable2, IFinalizable
{
    T GetCurrent();
}

internal interface ILongListProvider
{
    List<long> GetValues();
}

/// <summary>
/// ComVisible(true) exposes this interface to COM callers.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Internal)]
internal interface IComponentFactory
{
    /// <summary>
    /// Each Create variant returns the factory itself, so calls can be chained, and the new()
    /// constraint requires T to have a public parameterless constructor.
    /// </summary>
    IComponentFactory Create2<T>() where T : ComponentBase, new();

    IComponentFactory Create<T>() where T : ResourceResolver, new();

    IComponentFactory Create3<T>() where T : ComponentDescriptor, new();
}

internal interface IDoubleProvider
{
    double GetValue();
}

internal interface IOperatorCollector : IAttributeReceiver
{
    Color2 Add(IResolver resolver, IChainable chain);

    IOperatorCollector Clone();

    List<IChainable> GetItems();

    void SetItems(List<IChainable> items);
}

internal interface IDiagnosticLogger
{
    long GetElapsed();

    object GetContext();

    void Start();

    void Start(int level);

    void Stop();

    void Flush();

    void Log(object source, string message);

    /// <summary>
    /// The details overloads of Log and LogError add a third string after source and message.
    /// </summary>
    void Log(object source, string message, string details);

    void LogError(object source, string message);

    void LogError(object source, string message, string details);
}

internal interface IFlushable
{
    void Flush();
}

internal interface ICheckpoint
{
    void Reset();

    long GetPosition();

    AccessContext GetContext();
}

internal interface IIndexPair
{
    int GetStart();

    void SetStart(int start);

    int GetEnd();

    void SetEnd(int end);
}

internal interface IDispatcher
{
    void Dispatch(INodeProvider2 provider, System.Type type, TypeResolver resolver);

    void Dispatch(IEventHandler handler, ObjectTypeHandler typeHandler);
}

internal interface IStreamBuffer
{
    MemoryStream GetStream();

    List<int> GetIndices();

    bool IsEmpty();

    void SetEmpty(bool empty);
}

internal interface ICursor<T>
{
    bool MoveNext();

    /// <summary>
    /// Current is a method rather than a property, so a class cannot satisfy this interface through
    /// System.Collections.Generic.IEnumerator&lt;T&gt; alone.
    /// </summary>
    T Current();

    void Reset();
}

internal interface IByteTransform2
{
    byte[] Transform(byte[] data, object[] arguments);
}

internal interface IResettable3
{
    void Reset();
}

internal interface IStorageItem
{
    string GetName();

    string GetFullName();

    StorageFolder GetParent();
}

internal interface IDimensions
{
    int GetWidth();

    int GetHeight();

    int GetDepth();
}

internal interface IEnabledCheck
{
    bool IsEnabled();
}
