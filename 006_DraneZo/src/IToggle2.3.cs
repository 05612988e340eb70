/// <summary>
/// Toggle with an enabled flag, a settable gge owner, and Clone.
/// </summary>
interface IToggle2
{
    bool IsEnabled();
    void SetEnabled(bool p0);
    gge GetOwner();
    void SetOwner(gge p0);
    object Clone();
}
