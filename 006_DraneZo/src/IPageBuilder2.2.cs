/// <summary>
/// Page builder that creates a DOM implementation for a buffer sink.
/// </summary>
internal interface IPageBuilder2 : IPageBuilderBase {
	DOMImplementation CreateImplementation(BufferSink sink);
}
