/*
 * Subclasses asn, returning fjx from TargetType and dcn.awyf from FallbackType, and passes two
 * cvm.avxf results, each paired with (ahe)3, to dijk in RegisterDefaults.
 */
using System;
using DraneZo;

internal sealed class TypeRegistration : asn
{
    /// <summary>
    /// Caches typeof(fjx) in cgbg once per type, so every TargetType call returns that stored Type.
    /// </summary>
    static TypeRegistration()
    {
        cgbg = typeof(fjx);
    }

    public override void RegisterDefaults()
    {
        dijk(cvm.avxf(1495385475), (ahe)3);
        dijk(cvm.avxf(1496225813), (ahe)3);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type TargetType()
    {
        return cgbg;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type FallbackType()
    {
        return dcn.awyf;
    }
}
