/// <summary>
/// A single parameterless Stop method.
/// </summary>
internal interface IStoppable
{
    void Stop();
}
