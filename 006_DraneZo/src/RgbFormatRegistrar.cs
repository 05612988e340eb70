/*
 * Registers three entries at AccessLevel.Full and pairs the source type ryy with the target type
 * HostObjectBinding.hdkType. The static constructor sets ryy once.
 */
using System;

internal sealed class RgbFormatRegistrar : RegistrationBase
{
    private static readonly Type sourceType;

    static RgbFormatRegistrar()
    {
        sourceType = typeof(ryy);
    }

    public override void RegisterFormats()
    {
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
