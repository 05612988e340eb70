/// <summary>
/// Observer of T_a with OnNext, OnError and OnCompleted; it has the same shape as System.IObserver
/// but is a separate type, so the two are not interchangeable.
/// </summary>
internal interface IObserver<T_a>
{
    void OnNext(
        T_a p0);

    void OnError(
        global::System.Exception p0);

    void OnCompleted();
}
