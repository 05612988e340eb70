/*
 * Registers only the two keys shared by all four rule sets, in Overwrite mode, and targets
 * TertiaryRuleTarget under host RuleSetHost.avzv.
 */
using System;

internal sealed partial class TertiaryRuleSet : DefaultsRegistrarBase
{
    static TertiaryRuleSet() => dzwg = typeof(TertiaryRuleTarget);
    public override void __ne3f499c4abef6f44577d133c() {
        efde(KeyFactory.cndg(105609936), RegistrationMode.Overwrite);
        efde(KeyFactory.cndg(105040702), RegistrationMode.Overwrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetRuleTarget() => dzwg;
    /// <summary>
    /// All four rule sets return this same host.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetRuleHost() => RuleSetHost.avzv;
}
