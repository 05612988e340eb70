/// <summary>
/// Adapts a non-generic enumerator to IEnumerator&lt;string&gt;, casting each element to string and
/// forwarding MoveNext and Reset.
/// </summary>
sealed class StringEnumerator : System.Collections.Generic.IEnumerator<string>
{
	System.Collections.IEnumerator inner;
	public StringEnumerator(System.Collections.IEnumerable a)
	{
		inner = a.GetEnumerator();
	}
	public string Current
	{
		get
		{
			return (string)this.inner.Current;
		}
	}
	object System.Collections.IEnumerator.Current
	{
		get
		{
			return this.Current;
		}
	}
	public bool MoveNext()
	{
		return this.inner.MoveNext();
	}
	public void Reset()
	{
		this.inner.Reset();
	}
	/// <summary>
	/// Dispose only drops the wrapped reference.
	/// </summary>
	public void Dispose()
	{
		this.inner = null;
	}
}
