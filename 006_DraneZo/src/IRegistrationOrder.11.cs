/// <summary>
/// Places a registration among other registrations of type T0: instead of a given type, before it,
/// after it, or at the top or the bottom.
/// </summary>
internal interface IRegistrationOrder<T0>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T0;
    void Before<TRegistrationType>() where TRegistrationType : T0;
    void After<TRegistrationType>() where TRegistrationType : T0;
    void OnTop();
    void OnBottom();
}
