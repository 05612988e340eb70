internal interface ITypedSequence<T> : IWriterSource
{
    /// <summary>
    /// This returns IValueSource&lt;T&gt;, not IEnumerator&lt;T&gt;, so foreach works only if that
    /// type has MoveNext and Current.
    /// </summary>
    IValueSource<T> GetEnumerator();
}
