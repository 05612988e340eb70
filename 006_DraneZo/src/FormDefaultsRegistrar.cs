internal sealed partial class FormDefaultsRegistrar : DefaultsRegistrarBase
{
static FormDefaultsRegistrar() => gnuo = typeof (FormFieldTarget);

/// <summary>
/// Registers four keys, each in read-write mode; the last two keys are the same ones
/// TextDefaultsRegistrar registers.
/// </summary>
public override void __ne3f499c4abef6f44577d133c() 
{
        efde(KeyFactory.cndg(105053160), RegistrationMode.ReadWrite);
        efde(KeyFactory.cndg(105529758), RegistrationMode.ReadWrite);
        efde(KeyFactory.cndg(105609936), RegistrationMode.ReadWrite);
        efde(KeyFactory.cndg(105040702), RegistrationMode.ReadWrite);
}

[System.Runtime.CompilerServices.SpecialName] 
public override System.Type TargetType()
{
    return gnuo;
}

[System.Runtime.CompilerServices.SpecialName] 
protected override System.Type BaseType()
{
    // The base type comes from the shared RuleSetHost.avzv field, not from a field of this class.
    return RuleSetHost.avzv;
}


}
