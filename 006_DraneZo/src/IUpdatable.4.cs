/// <summary>
/// Contract with one parameterless Update method.
/// </summary>
internal interface IUpdatable
{
    void Update();
}
