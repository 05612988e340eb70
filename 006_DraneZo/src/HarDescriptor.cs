internal sealed partial class HarDescriptor : BaseFieldMapping {
    static HarDescriptor ( )  { elementType = typeof(Har); }
    /// <summary>
    /// Registers the two read-write keys that the Hov, Kca and Tfe descriptors also register, in
    /// the same order.
    /// </summary>
    public override void DefineMembers ( )  { AddField ( StringTable.Get(619431210) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910524) , BindingKind . ReadWrite ) ; }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
}
