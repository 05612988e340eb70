/// <summary>
/// Observer of T values with separate notifications for errors and for completion.
/// </summary>
interface IObserver2<T>
{
    void OnNext(T value);

    void OnError(System.Exception ex);

    void OnCompleted();
}
