/*
 * Declares small filter, resource and context contracts plus two generic delegates, none with an
 * implementation.
 */
using System.IO;

internal interface IStreamFilter
{
    DecodeMode GetFilterParams();

    void Filter(Stream input, Stream output, int mode, object[] parameters);

    Stream Decode(Stream input, int mode, object[] parameters);

    bool IsReversible();
}

internal interface IFilterPredicate
{
    bool Matches(FilterContext context);
}

/// <summary>
/// The constraint ties T to Expression, yet the parameter is typed Expression, so a factory for a
/// subtype still receives the base type.
/// </summary>
internal delegate FilterFactoryResult<T> FilterFactory<T>(Expression expression) where T : Expression;

/// <summary>
/// Has the same shape as Func&lt;T1, T2, TResult&gt; but is a distinct delegate type, so instances
/// of one do not convert implicitly to the other.
/// </summary>
internal delegate TResult Combiner<T1, T2, TResult>(T1 first, T2 second);

internal interface IResourceSource3
{
    ResourceHandle GetResource();
}

internal interface ICommandSink2
{
    void Execute(Command command);
}

internal interface IContextProvider
{
    IEncodingSource GetState();

    void SetState(IEncodingSource state);

    bool IsReady();

    Fallback Resolve(ITextSource3 source);

    Resolved Resolve(ITextSource3 source, Node2 node);

    Fallback GetFallback();
}

internal interface IMetadataProvider
{
    IReadyState GetMetadata();
}
