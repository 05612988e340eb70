/*
 * Positions a service registration relative to others: in place of, before or after a given type,
 * or at the top or bottom. The generic constraints make the compiler reject any type argument that
 * is not assignable to TService.
 */
#pragma warning disable 1591

internal interface IRegistrationOrder<TService>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : TService;

    void Before<TRegistrationType>() where TRegistrationType : TService;

    void After<TRegistrationType>() where TRegistrationType : TService;

    void OnTop();

    void OnBottom();
}
