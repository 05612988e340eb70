/// <summary>
/// Contract for objects whose active flag can be read and set.
/// </summary>
internal interface IActivatable
{
    bool IsActive();
    void SetActive(bool active);
}
