/// <summary>
/// Declares, through InsteadOf, a registration type constrained to TService.
/// </summary>
internal interface IRegistrationOverride<TService>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : TService;
}
