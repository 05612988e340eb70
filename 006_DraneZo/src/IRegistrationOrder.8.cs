/// <summary>
/// Places a registration relative to others of type T: instead of one, before or after one, or at
/// the top or bottom. The generic constraints require the named type to derive from T.
/// </summary>
interface IRegistrationOrder<T>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;

    void Before<TRegistrationType>() where TRegistrationType : T;

    void After<TRegistrationType>() where TRegistrationType : T;

    void OnTop();

    void OnBottom();
}
