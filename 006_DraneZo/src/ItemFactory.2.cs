/// <summary>
/// Delegate that builds a T from a ruk&lt;T&gt; source.
/// </summary>
internal delegate T ItemFactory<T>(ruk<T> source);
