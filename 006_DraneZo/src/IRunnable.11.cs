/// <summary>
/// Exposes Start and Stop methods, neither taking arguments nor returning values.
/// </summary>
internal interface IRunnable
{
    void Start();
    void Stop();
}
