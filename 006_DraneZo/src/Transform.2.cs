/// <summary>
/// Delegate that produces a T from an nxm&lt;T&gt; source.
/// </summary>
internal delegate T Transform<T>(nxm<T> source);
