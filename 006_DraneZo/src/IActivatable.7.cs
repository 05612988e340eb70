/// <summary>
/// Contract for objects that can report an active state and be activated.
/// </summary>
internal interface IActivatable
{
    bool IsActive();
    void Activate();
}
