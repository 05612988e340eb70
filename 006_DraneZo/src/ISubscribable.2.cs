/// <summary>
/// Subscribing with an hyn&lt;T0&gt; returns an IDisposable handle for the subscription.
/// </summary>
interface ISubscribable<T0>
{
    System.IDisposable Subscribe(hyn<T0> p0);
}
