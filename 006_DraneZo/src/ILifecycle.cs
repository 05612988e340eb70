/// <summary>
/// Two-call lifecycle, Start and Stop, neither of which takes arguments or returns a value.
/// </summary>
internal interface ILifecycle
{
    void Start();
    void Stop();
}
