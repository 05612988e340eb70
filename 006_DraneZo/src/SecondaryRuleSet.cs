/*
 * Registers three keys from KeyFactory.cndg through efde in Overwrite mode, targeting
 * SecondaryRuleTarget under host RuleSetHost.avzv.
 */
using System;

internal sealed partial class SecondaryRuleSet : DefaultsRegistrarBase
{
    static SecondaryRuleSet() => dxdi = typeof(SecondaryRuleTarget);
    public override void __ne3f499c4abef6f44577d133c() {
        efde(KeyFactory.cndg(105551702), RegistrationMode.Overwrite);
        efde(KeyFactory.cndg(105609936), RegistrationMode.Overwrite);
        efde(KeyFactory.cndg(105040702), RegistrationMode.Overwrite);
    }
    /// <summary>
    /// Returns the type the static constructor stored in dxdi.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetRuleTarget() => dxdi;
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetRuleHost() => RuleSetHost.avzv;
}
