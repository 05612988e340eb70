/// <summary>
/// Holds the session, request path and document for one request; the setters are private, so the
/// three values are set only by the constructor and are fixed afterwards.
/// </summary>
internal sealed class PageRequest
{
	private DocumentSession2 context;

	private string path;

	private Document4 options;

	public PageRequest(DocumentSession2 session, string requestPath, Document4 document)
	{
		SetContext(session);
		SetPath(requestPath);
		SetOptions(document);
	}

	internal DocumentSession2 GetContext()
	{
		return context;
	}

	private void SetContext(DocumentSession2 value)
	{
		context = value;
	}

	internal string GetPath()
	{
		return path;
	}

	private void SetPath(string value)
	{
		path = value;
	}

	internal Document4 GetOptions()
	{
		return options;
	}

	private void SetOptions(Document4 value)
	{
		options = value;
	}
}
