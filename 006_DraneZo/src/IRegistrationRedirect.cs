/// <summary>
/// Generic redirect whose InsteadOf call names a registration type, which must be assignable to T.
/// </summary>
internal interface IRegistrationRedirect<T> {
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;
}
