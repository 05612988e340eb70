/*
 * Registers TM, Tc and Tw as operator mappings. The target type is RegistryTarget2, set once in
 * the static constructor, and DefaultTypeHolder.dquq is the default type.
 */
using System;
 
 
internal sealed partial class ParserMapping : RegistrarBase
{
    static ParserMapping()
    {
        targetType = typeof(RegistryTarget2);
    }
    
    public override void RegisterMappings()
    {
        asnq("TM", MappingKind.Operator);
        asnq("Tc", MappingKind.Operator);
        asnq("Tw", MappingKind.Operator);
 
    }
 
    [System.Runtime.CompilerServices.SpecialName]
    public override Type TargetType()
    {
        return targetType;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected override Type DefaultType()
    {
        return DefaultTypeHolder.dquq;
    }
}
