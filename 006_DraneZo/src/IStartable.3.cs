/// <summary>
/// Minimal contract with one parameterless Start method.
/// </summary>
internal interface IStartable
{
    void Start();
}
