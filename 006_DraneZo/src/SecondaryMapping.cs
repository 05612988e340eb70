/*
 * Registers seven operator names, BT, ET, EMC, Q, q, gs and cs, for FieldTarget, which the static
 * constructor stores once as the target type. The default type is DefaultTypeHolder.dquq, as in
 * ParserMapping.
 */
using System;
 
 
internal sealed partial class SecondaryMapping : RegistrarBase
{
    static SecondaryMapping()
    {
        targetType = typeof(FieldTarget);
    }
    
    public override void RegisterMappings()
    {
        asnq("BT", MappingKind.Operator);
        asnq("ET", MappingKind.Operator);
        asnq("EMC", MappingKind.Operator);
        asnq("Q", MappingKind.Operator);
        asnq("q", MappingKind.Operator);
        asnq("gs", MappingKind.Operator);
        asnq("cs", MappingKind.Operator);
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
