/// <summary>
/// Gets and sets an active flag.
/// </summary>
internal interface IToggleable2
{
    bool IsActive();
    void SetActive(bool active);
}
