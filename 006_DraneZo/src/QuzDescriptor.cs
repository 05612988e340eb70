internal sealed partial class QuzDescriptor : BaseFieldMapping {
    /// <summary>
    /// The element type is fixed once per process by the static constructor.
    /// </summary>
    static QuzDescriptor ( )  { elementType = typeof(Quz); }
    /// <summary>
    /// Exposes three read-write fields. Two of them are shared with several other descriptors.
    /// </summary>
    public override void DefineMembers ( )  { AddField ( StringTable.Get(619633917) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(619431210) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910524) , BindingKind . ReadWrite ) ; }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
}
