/// <summary>
/// Holds an optional SelectorMatcher and sends messages to it as ParseError objects with code 2.
/// The one-argument Send uses a locator built from fixed values. When no matcher is set, Send does
/// nothing.
/// </summary>
internal abstract class RequestSenderBase2
{
	private SelectorMatcher connection;

	protected RequestSenderBase2(SelectorMatcher matcher)
	{
		this.SetConnection(matcher);
	}

	internal SelectorMatcher GetConnection()
	{
		return connection;
	}

	private void SetConnection(SelectorMatcher value)
	{
		connection = value;
	}

	public void Send(string message)
	{
		this.Send(message, new DomLocator(-1L, -1L, 0L, 0L, null, null));
	}

	public void Send(string message, DomLocator locator)
	{
		if (GetConnection() != null)
		{
			this.GetConnection().Matches(new ParseError(2, message, null, null, null, locator));
		}
	}
}
