/*
 * Registers four entries, each at AccessLevel.Full, and pairs the source type jrk with the target
 * type HostObjectBinding.hdkType. The static constructor sets the source type once.
 */
using System;

internal sealed class Bgra32FormatRegistrar : RegistrationBase
{
    private static readonly Type sourceType;

    static Bgra32FormatRegistrar()
    {
        sourceType = typeof(jrk);
    }

    public override void RegisterFormats()
    {
        anfa("", AccessLevel.Full);
        anfa("", AccessLevel.Full);
        anfa("", AccessLevel.Full);
        anfa("", AccessLevel.Full);
    }

    public override Type GetSourceType()
    {
        return sourceType;
    }

    protected override Type GetTargetType()
    {
        return HostObjectBinding.hdkType;
    }
}
