/// <summary>
/// Creates path sinks, context providers and encoding wrappers from their inputs, and merges a byte
/// source with a DifferencesEncoding into a positioned stream.
/// </summary>
internal interface IObjectFactory
{
    IPathSink CreatePathSink(PathSource source);
    IContextProvider2 CreateContextProvider(EventArgsA args, ContextOptions options);
    IEncodingProvider Wrap(EventArgsA args);
    IPositionedStream Merge(ByteSource2 source, DifferencesEncoding differences);
}
