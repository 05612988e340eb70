/*
 * Registers five keys, each built by KeyFactory.cndg from a fixed number, through efde in
 * Overwrite mode, and reports PrimaryRuleTarget as target and RuleSetHost.avzv as host.
 */
using System;

internal sealed partial class PrimaryRuleSet : DefaultsRegistrarBase
{
    static PrimaryRuleSet() => dxdh = typeof(PrimaryRuleTarget);
    public override void __ne3f499c4abef6f44577d133c() {
        efde(KeyFactory.cndg(105528418), RegistrationMode.Overwrite);
        efde(KeyFactory.cndg(105601725), RegistrationMode.Overwrite);
        efde(KeyFactory.cndg(105856101), RegistrationMode.Overwrite);
        // These last two keys, in this order, are registered by all four rule sets.
        efde(KeyFactory.cndg(105609936), RegistrationMode.Overwrite);
        efde(KeyFactory.cndg(105040702), RegistrationMode.Overwrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetRuleTarget() => dxdh;
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetRuleHost() => RuleSetHost.avzv;
}
