/// <summary>
/// Run and Stop.
/// </summary>
internal interface IRunnable
{
    void Run();

    void Stop();
}
