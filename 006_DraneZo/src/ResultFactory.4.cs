/// <summary>
/// Delegate that builds an skb&lt;T&gt; from a tvi source, where T must itself be a tvi.
/// </summary>
internal delegate skb<T> ResultFactory<T>(tvi source) where T : tvi;
