/// <summary>
/// A single parameterless Start method.
/// </summary>
internal interface IStartable
{
    void Start();
}
