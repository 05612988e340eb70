internal sealed partial class TfeDescriptor : BaseFieldMapping {
    /// <summary>
    /// The element type is fixed once per process.
    /// </summary>
    static TfeDescriptor ( )  { elementType = typeof(Tfe); }
    /// <summary>
    /// Exposes the same two read-write fields as the other small descriptors.
    /// </summary>
    public override void DefineMembers ( )  { AddField ( StringTable.Get(619431210) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910524) , BindingKind . ReadWrite ) ; }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
}
