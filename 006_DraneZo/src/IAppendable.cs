/// <summary>
/// Enumerable collection with Append and AppendRange, where both take a single item.
/// </summary>
internal interface IAppendable<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable { void Append(T item); void AppendRange(T item); }
