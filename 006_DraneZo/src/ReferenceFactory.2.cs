/// <summary>
/// Static helpers that build a Reference&lt;T&gt; holding an exception from ExceptionFactory,
/// holding nothing, or holding a given value.
/// </summary>
internal abstract class ReferenceFactory : Reference<object>
{
	public static Reference<T> CreateFailed<T>() where T : class
	{
		return new Reference<T>(ExceptionFactory.Create());
	}

	public static Reference<T> CreateEmpty<T>() where T : class
	{
		return new Reference<T>();
	}

	public static Reference<T> Create<T>(T value) where T : class
	{
		return new Reference<T>(value);
	}
}
