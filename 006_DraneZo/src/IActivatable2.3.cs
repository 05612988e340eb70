/// <summary>
/// Contract for an active flag, a replaceable activation handler and a tag object.
/// </summary>
internal interface IActivatable2
{
    bool IsActive();

    void SetActive(bool active);

    ActivationHandler GetHandler();

    void SetHandler(ActivationHandler handler);

    object GetTag();
}
