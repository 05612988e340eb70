/// <summary>
/// Exposes Start and Stop as a parameterless pair that returns nothing.
/// </summary>
internal interface IRunnable
{
    void Start();
    void Stop();
}
