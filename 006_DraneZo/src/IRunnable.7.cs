/// <summary>
/// Declares a single parameterless Run method.
/// </summary>
internal interface IRunnable
{
    void Run();
}
