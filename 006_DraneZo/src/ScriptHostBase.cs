/*
 * Abstract base that keeps an owner and a session set from outside, and leaves Refresh and OnError
 * to subclasses.
 */
using System;

internal abstract class ScriptHostBase : IRefreshable2
{
	private IGraphicsContext3 owner;

	private ResourceBase3 session;

	public abstract void Refresh();

	internal abstract void OnError(Exception exception);

	internal IGraphicsContext3 GetOwner()
	{
		return owner;
	}

	internal void SetOwner(IGraphicsContext3 value)
	{
		owner = value;
	}

	internal ResourceBase3 GetSession()
	{
		return session;
	}

	internal void SetSession(ResourceBase3 value)
	{
		session = value;
	}

	/// <summary>
	/// Casts the session to DocumentLoader2. When its request does not collect errors, message1
	/// alone is thrown; otherwise a SystemException with both messages joined is added to the error
	/// list.
	/// </summary>
	internal virtual void ReportError(string message1, string message2)
	{
		if (!((DocumentLoader2)GetSession()).GetRequest().CollectErrors())
		{
			throw new SystemException(message1);
		}
		SystemException item = new SystemException(message1 + message2);
		((DocumentLoader2)GetSession()).GetRequest().GetErrors().Add(item);
	}
}
