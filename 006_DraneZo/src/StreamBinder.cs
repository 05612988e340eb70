/// <summary>
/// Starts a disposable scope for a document context and memory stream by calling the factory
/// registered in the type registry under short.
/// </summary>
internal static class StreamBinder
{
	public static System.IDisposable Start(DocumentContext context, System.IO.MemoryStream stream)
	{
		System.Func<DocumentContext, System.IO.MemoryStream, System.IDisposable> factory = TypeRegistry<System.Func<DocumentContext, System.IO.MemoryStream, System.IDisposable>>.Get<short>();
		return factory(context, stream);
	}
}
