/// <summary>
/// Declares one parameterless Initialize step.
/// </summary>
internal interface IInitializable
{
    void Initialize();
}
