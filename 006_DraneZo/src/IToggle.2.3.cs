/// <summary>
/// Reports whether it is active.
/// </summary>
interface IToggle
{
    bool IsActive();
}
