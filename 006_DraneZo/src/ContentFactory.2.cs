/// <summary>
/// Delegate that builds a dan&lt;T&gt; from a content item, where T must be ContentRef or derive
/// from it.
/// </summary>
internal delegate dan<T> ContentFactory<T>(ContentRef content) where T: ContentRef;
