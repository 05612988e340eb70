/// <summary>
/// Forwards MoveNext, Reset and Current to one non-generic IEnumerator fixed at construction, and
/// exposes Current as a method call.
/// </summary>
internal class EnumeratorWrapper
{
	private readonly global::System.Collections.IEnumerator innerEnumerator;

	public EnumeratorWrapper(global::System.Collections.IEnumerator enumerator)
	{
		innerEnumerator = enumerator;
	}

	public bool MoveNext()
	{
		global::System.Collections.IEnumerator enumerator = innerEnumerator;
		return enumerator.MoveNext();
	}

	public void Reset()
	{
		global::System.Collections.IEnumerator enumerator = innerEnumerator;
		enumerator.Reset();
	}

	public object GetCurrent()
	{
		global::System.Collections.IEnumerator enumerator = innerEnumerator;
		return enumerator.Current;
	}

	/// <summary>
	/// Returns the same shared instance, so a subclass that advances it also moves this wrapper's
	/// position.
	/// </summary>
	protected global::System.Collections.IEnumerator GetInnerEnumerator()
	{
		return innerEnumerator;
	}
}
