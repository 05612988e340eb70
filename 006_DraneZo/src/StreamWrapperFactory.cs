/// <summary>
/// Produces an IDisposable for a stream by fetching a delegate from DelegateFactory.fbmn and
/// passing it all four arguments unchanged.
/// </summary>
internal static class StreamWrapperFactory
{
	public static System.IDisposable CreateWrapper(ElementProperties properties, IQueryContext context, System.IO.Stream stream, bool pdfViewerFormExtend)
	{
		// The delegate is fetched on every call, because this class stores nothing in a field.
		System.Func<ElementProperties, IQueryContext, System.IO.Stream, bool, System.IDisposable> factory = DelegateFactory<System.Func<ElementProperties, IQueryContext, System.IO.Stream, bool, System.IDisposable>>.fbmn<short>();
		return factory(properties, context, stream, pdfViewerFormExtend);
	}
}
