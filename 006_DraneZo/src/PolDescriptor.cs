internal sealed partial class PolDescriptor : BaseFieldMapping {
    /// <summary>
    /// The element type is fixed once per process.
    /// </summary>
    static PolDescriptor ( )  { elementType = typeof(Pol); }
    /// <summary>
    /// Exposes six read-write fields, with the two shared fields last.
    /// </summary>
    public override void DefineMembers ( )  { AddField ( StringTable.Get(618910556) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910529) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(619355204) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910507) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(619431210) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910524) , BindingKind . ReadWrite ) ; }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
}
