/// <summary>
/// Generic binder whose InsteadOf method takes a registration type constrained to T.
/// </summary>
internal interface IRegistrationBinder<T>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;
}
