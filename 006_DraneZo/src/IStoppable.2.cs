/// <summary>
/// Contract for something that can be started and stopped.
/// </summary>
internal interface IStoppable
{
    void Start();
    void Stop();
}
