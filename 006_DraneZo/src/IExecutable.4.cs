/// <summary>
/// Single-method contract for an action that runs when Execute is called without arguments.
/// </summary>
internal interface IExecutable
{
    void Execute();
}
