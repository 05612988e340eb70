/// <summary>
/// Single parameterless initialization step.
/// </summary>
internal interface IInitializable2
{
    void Initialize();
}
