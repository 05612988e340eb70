/// <summary>
/// Declares a single parameterless Start operation.
/// </summary>
internal interface IStartable
{
    void Start();
}
