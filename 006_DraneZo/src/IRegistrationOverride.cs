/*
 * Lets a registration be replaced by a type that derives from or implements T0.
 */
#pragma warning disable

internal interface IRegistrationOverride<T0>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T0;
}
