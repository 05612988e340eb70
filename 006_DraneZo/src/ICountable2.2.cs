/// <summary>
/// IBuffer extension exposing a count that callers can read, increment and decrement.
/// </summary>
internal interface ICountable2 : IBuffer {
    int GetCount();
    void IncrementCount();
    void DecrementCount();
}
