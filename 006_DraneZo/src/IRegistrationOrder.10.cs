/// <summary>
/// Places a registration relative to another subtype of T with InsteadOf, Before or After, or puts
/// it at the top or bottom.
/// </summary>
internal interface IRegistrationOrder<T>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;

    void Before<TRegistrationType>() where TRegistrationType : T;

    void After<TRegistrationType>() where TRegistrationType : T;

    void OnTop();

    void OnBottom();
}
