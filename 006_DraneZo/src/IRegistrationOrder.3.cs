/// <summary>
/// Places a registration among others of type T: instead of, before or after a given subtype of T,
/// or at the top or bottom.
/// </summary>
internal interface IRegistrationOrder<T>
{
    void InsteadOf<TRegistrationType>()
        where TRegistrationType : T;

    void Before<TRegistrationType>()
        where TRegistrationType : T;

    void After<TRegistrationType>()
        where TRegistrationType : T;

    void OnTop();
    void OnBottom();
}
