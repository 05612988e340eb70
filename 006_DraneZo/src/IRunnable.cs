/// <summary>
/// Single parameterless Execute method with no result.
/// </summary>
internal interface IRunnable
{
    void Execute();
}
