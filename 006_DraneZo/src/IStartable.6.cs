/// <summary>
/// Declares a Start and Stop pair with no arguments.
/// </summary>
internal interface IStartable
{
    void Start();
    void Stop();
}
