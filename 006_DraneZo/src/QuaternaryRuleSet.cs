/*
 * Registers four keys from KeyFactory.cndg through efde, each in Overwrite mode, and names
 * QuaternaryRuleTarget as its rule target under host RuleSetHost.avzv.
 */
using System;

internal sealed partial class QuaternaryRuleSet : DefaultsRegistrarBase
{
    /// <summary>
    /// Runs before the class is first used, so GetRuleTarget reads eedi only after it is set.
    /// </summary>
    static QuaternaryRuleSet() => eedi = typeof(QuaternaryRuleTarget);
    public override void __ne3f499c4abef6f44577d133c() {
        efde(KeyFactory.cndg(105040075), RegistrationMode.Overwrite);
        efde(KeyFactory.cndg(105581603), RegistrationMode.Overwrite);
        efde(KeyFactory.cndg(105609936), RegistrationMode.Overwrite);
        efde(KeyFactory.cndg(105040702), RegistrationMode.Overwrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetRuleTarget() => eedi;
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetRuleHost() => RuleSetHost.avzv;
}
