/// <summary>
/// A two-method switch made of parameterless Enable and Disable calls.
/// </summary>
internal interface IStateToggle
{
    void Enable();
    void Disable();
}
