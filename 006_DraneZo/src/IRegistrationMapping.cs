/// <summary>
/// Generic method whose type argument must derive from, or implement, TActivator.
/// </summary>
internal interface IRegistrationMapping<TActivator>
{
    void InsteadOf<TRegistrationType>()
        where TRegistrationType : TActivator;
}
