/// <summary>
/// Presents a non-generic enumerator as an IEnumerator&lt;string&gt;, forwarding MoveNext and Reset
/// and casting each current item to string.
/// </summary>
internal sealed class StringEnumerator : global::System.Collections.Generic.IEnumerator<string>, global::System.IDisposable, global::System.Collections.IEnumerator
{
    private global::System.Collections.IEnumerator inner;

    public StringEnumerator(global::System.Collections.IEnumerable source) : base()
    {
        this.inner = source.GetEnumerator();
    }

    public string Current
    {
        get
        {
            // A non-string item throws InvalidCastException; a null item comes back as null.
            return (string)this.inner.Current;
        }
    }

    global::System.Object global::System.Collections.IEnumerator.Current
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

    public void Dispose()
    {
        // Only clears the reference; the inner enumerator is not disposed, and later calls here
        // throw NullReferenceException.
        this.inner = null;
    }
}
