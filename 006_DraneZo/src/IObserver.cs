/// <summary>
/// Local generic observer, separate from System.IObserver&lt;T&gt;; the two are not
/// interchangeable.
/// </summary>
internal interface IObserver<T>
{
    void OnNext(T value);
    void OnError(System.Exception error);
    void OnCompleted();
}
