/// <summary>
/// Initialize takes no arguments, so any setup data must already be on the object.
/// </summary>
internal interface IInitializable
{
    void Initialize();
}
