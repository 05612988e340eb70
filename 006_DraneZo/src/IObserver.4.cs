/// <summary>
/// Has the same three callbacks as System.IObserver: the next value, an error, and completion.
/// </summary>
internal interface IObserver<T>
{
    void OnNext(T value);
    void OnError(System.Exception error);
    void OnCompleted();
}
