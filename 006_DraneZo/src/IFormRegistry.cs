/// <summary>
/// Exposes a form set and a form target, plus a lock flag with a getter and a setter.
/// </summary>
internal interface IFormRegistry
{
    FormSet GetFormSet();
    FormTarget GetFormTarget();
    bool IsLocked();
    void SetLocked(bool p0);
}
