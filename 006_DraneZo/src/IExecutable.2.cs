/// <summary>
/// Runs a piece of work through a parameterless Execute method.
/// </summary>
internal interface IExecutable
{
    void Execute();
}
