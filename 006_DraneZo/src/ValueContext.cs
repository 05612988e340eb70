/*
 * Keeps a per-thread current context whose filter maps keys to values. Store never edits a context
 * but swaps in a new one built from the old filter, and Lookup queries whatever context the thread
 * holds now.
 */
using System;

internal sealed partial class ValueContext : IDisposable
{
	private ValueContext(IQueryFilter filter)
	{
		this.filter = filter;
	}

	public static IValueHolder8<T> Create<T>()
	{
		return new DefaultResolver<T>();
	}

	public static ValueContext GetCurrent()
	{
		if (current == null)
		{
			// The field is thread-static with no initializer, so each thread starts at null and
			// gets the shared default on its first call.
			current = ValueContext.defaultContext;
		}
		return current;
	}

	public static void SetCurrent(ValueContext context)
	{
		ValueContext.current = context;
	}

	internal static object Lookup(ContextKey key)
	{
		// Unlike GetCurrent, this does not fall back to the default: a thread with no current
		// context gets null.
		if (ValueContext.current == null)
		{
			return null;
		}
		Holder<object> holder = new Holder<object>();
		ValueContext.current.filter.TryMatch(key, holder);
		return holder.Value;
	}

	internal static void Store(ContextKey key, object value)
	{
		Holder<object> holder;
		// Skips replacement when the key already matches the same value by reference.
		if (ValueContext.current != null && ValueContext.current.filter.TryMatch(key, holder = new Holder<object>()) && holder.Value == value)
		{
			return;
		}
		IQueryFilter filter = (ValueContext.current == null) ? ContextFactory.CreateFilter(key, value) : ValueContext.current.filter.Filter(key, value);
		ValueContext.current = new ValueContext(filter);
	}

	public void Dispose()
	{
	}

	private readonly IQueryFilter filter;

	private static readonly ValueContext defaultContext = new ValueContext();

	[ThreadStatic]
	private static ValueContext current;
}
