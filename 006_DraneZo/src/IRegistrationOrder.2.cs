/// <summary>
/// Places a registration relative to another registered type derived from T: in place of it, before
/// it, after it, at the top or at the bottom.
/// </summary>
internal interface IRegistrationOrder<T>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;
    void Before<TRegistrationType>() where TRegistrationType : T;
    void After<TRegistrationType>() where TRegistrationType : T;
    void OnTop();
    void OnBottom();
}
