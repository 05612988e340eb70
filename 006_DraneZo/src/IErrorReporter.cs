/// <summary>
/// Builds error DomEvents from a message or from an exception with a fatal flag, and logs text or
/// objects into a FontHandle2 result.
/// </summary>
internal interface IErrorReporter
{
	DomEvent CreateError(string message);
	DomEvent WrapException(System.Exception exception, bool fatal);
	FontHandle2 LogText(CreationContext context, EventListenerHost host, string message);
	FontHandle2 Log(CreationContext context, EventListenerHost host, object value);
}
