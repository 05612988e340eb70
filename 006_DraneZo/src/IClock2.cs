/// <summary>
/// Disposable holder of a timestamp, a timeout and an owning string buffer, each read by a getter
/// and changed through a same-named setter overload.
/// </summary>
internal interface IClock2 : System.IDisposable
{
    System.DateTime Timestamp();
    void Timestamp(System.DateTime value);
    System.TimeSpan Timeout();
    void Timeout(System.TimeSpan value);
    IStringBuffer Owner();
    void Owner(IStringBuffer value);
}
