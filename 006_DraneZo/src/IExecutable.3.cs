/// <summary>
/// Contract for an object whose work runs through a single parameterless Execute call.
/// </summary>
internal interface IExecutable
{
    void Execute();
}
