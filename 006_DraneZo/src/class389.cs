/// <summary>
/// Delegate that picks a value of type T out of an iqs&lt;T&gt; source.
/// </summary>
internal delegate T Selector<T>(iqs<T> source);
