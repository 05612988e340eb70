/// <summary>
/// Produces a T from a gam&lt;T&gt; source.
/// </summary>
internal delegate T Transformer<T>(gam<T> source);
