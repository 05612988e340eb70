/// <summary>
/// Single parameterless Start.
/// </summary>
internal interface IStartable
{
    void Start();
}
