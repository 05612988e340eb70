/*
 * Reports through IsValid whether the implementer passes its own validity check.
 */
#pragma warning disable
internal interface IValidatable
{
    bool IsValid();
}
