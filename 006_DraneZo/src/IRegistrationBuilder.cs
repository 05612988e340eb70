/// <summary>
/// InsteadOf accepts only a type assignable to TService, which the generic constraint checks at
/// compile time.
/// </summary>
internal interface IRegistrationBuilder<TService>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : TService;
}
