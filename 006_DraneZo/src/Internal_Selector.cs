/// <summary>
/// Delegate that derives a T from an mqb&lt;T&gt;.
/// </summary>
internal delegate T Selector<T>(mqb<T> source);
