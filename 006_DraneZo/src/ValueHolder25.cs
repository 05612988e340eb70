/// <summary>
/// Abstract value source that keeps the DocumentSession2 passed at construction, which subclasses
/// read through GetContext.
/// </summary>
internal abstract class ValueHolder25<T>
{
	private DocumentSession2 context;

	public abstract T GetValue();

	protected ValueHolder25(DocumentSession2 session)
	{
		SetContext(session);
	}

	protected DocumentSession2 GetContext()
	{
		return context;
	}

	private void SetContext(DocumentSession2 session)
	{
		context = session;
	}
}
