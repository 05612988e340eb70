/// <summary>
/// Receives the outcome of an operation that yields T: its result, an exception, or completion.
/// </summary>
internal interface ICallbackHandler<T>
{
    void OnSuccess(T result);

    void OnError(System.Exception exception);

    void OnComplete();
}
