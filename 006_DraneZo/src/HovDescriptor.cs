internal sealed partial class HovDescriptor : BaseFieldMapping {
    static HovDescriptor ( )  { elementType = typeof(Hov); }
    /// <summary>
    /// Uses the same two read-write keys, in the same order, as HarDescriptor; only the element
    /// type set by the static constructor differs.
    /// </summary>
    public override void DefineMembers ( )  { AddField ( StringTable.Get(619431210) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910524) , BindingKind . ReadWrite ) ; }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
}
