/// <summary>
/// Single getter that returns an IValidationSink.
/// </summary>
internal interface IXmlSource

{

	public abstract IValidationSink GetValidationSink();
}
