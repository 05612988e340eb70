/// <summary>
/// Exposes a boolean active flag through a getter and a setter.
/// </summary>
internal interface IActivatable {
    bool IsActive();
    void SetActive(bool active);
}
