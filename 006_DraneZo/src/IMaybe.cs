/// <summary>
/// Optional value of T with a presence test, Unwrap to read it, and Reset.
/// </summary>
internal interface IMaybe<T>
{
    bool IsPresent();

    T Unwrap();

    void Reset();
}
