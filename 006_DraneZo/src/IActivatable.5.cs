/// <summary>
/// Lets callers ask whether an object is active and switch it off.
/// </summary>
internal interface IActivatable
{
    bool IsActive();

    void Deactivate();
}
