internal sealed partial class FahDescriptor : AccessorBase {
    /// <summary>
    /// The static constructor fixes the element type that ElementType reports.
    /// </summary>
    static FahDescriptor ( )  { elementType = typeof(Fah); }
    public override void DefineMembers ( )  { }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
    /// <summary>
    /// A null target returns early and skips the base call entirely. Otherwise, non-null content is
    /// converted using its own runtime type and stored under one key before the base class adds its
    /// values.
    /// </summary>
    protected override void AddAttributeValue ( Attribute attribute )  { Fah target = ( Fah ) attribute . GetTarget () ; if ( target == null ) return ;
        if ( target . GetContent () != null ) SetAttributeValue ( attribute , StringTable.Get(618907533) , ConvertValue ( target . GetContent () , target . GetContent () . GetType () ) ) ;
        base . AddAttributeValue ( attribute ); }
}
