/// <summary>
/// Generic delegate that builds an amp&lt;T&gt; from a pel source, where T must derive from pel.
/// </summary>
internal delegate amp<T> FactoryCallback<T>(pel source) where T : pel;
