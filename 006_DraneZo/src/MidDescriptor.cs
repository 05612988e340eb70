internal sealed partial class MidDescriptor : BaseFieldMapping {
    static MidDescriptor ( )  { elementType = typeof(Mid); }
    /// <summary>
    /// Registers four read-write fields. QuzDescriptor registers the first three in the same order
    /// and lacks only the fourth.
    /// </summary>
    public override void DefineMembers ( )  { AddField ( StringTable.Get(619633917) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(619431210) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910524) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(619597815) , BindingKind . ReadWrite ) ; }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
}
