/// <summary>
/// Contract with one parameterless Initialize method that returns nothing.
/// </summary>
internal interface IInitializable
{
    void Initialize();
}
