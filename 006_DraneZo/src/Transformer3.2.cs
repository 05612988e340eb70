/// <summary>
/// Generic delegate that turns a woy&lt;T&gt; into a value of type T.
/// </summary>
delegate T Transformer3<T>(woy<T> value);
