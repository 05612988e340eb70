internal sealed partial class TextDefaultsRegistrar : DefaultsRegistrarBase
{
/// <summary>
/// The static constructor sets the target type once, before TargetType can read it.
/// </summary>
static TextDefaultsRegistrar() => gpuv = typeof (TextFieldTarget);

/// <summary>
/// Registers four keys read-write; only the first two differ from FormDefaultsRegistrar, which
/// registers the same last two keys.
/// </summary>
public override void __ne3f499c4abef6f44577d133c() 
{
        efde(KeyFactory.cndg(105785089), RegistrationMode.ReadWrite);
        efde(KeyFactory.cndg(105427178), RegistrationMode.ReadWrite);
        efde(KeyFactory.cndg(105609936), RegistrationMode.ReadWrite);
        efde(KeyFactory.cndg(105040702), RegistrationMode.ReadWrite);
}

[System.Runtime.CompilerServices.SpecialName] 
public override System.Type TargetType()
{
    return gpuv;
}

[System.Runtime.CompilerServices.SpecialName] 
protected override System.Type BaseType()
{
    // This is the same base type FormDefaultsRegistrar returns, read from RuleSetHost.avzv.
    return RuleSetHost.avzv;
}


}
