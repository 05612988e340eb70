internal sealed partial class KneDescriptor : BaseFieldMapping {
    /// <summary>
    /// The element type registered here is ReaderHelper.
    /// </summary>
    static KneDescriptor ( )  { elementType = typeof(ReaderHelper); }
    /// <summary>
    /// Registers four read-write fields. The last two are the keys shared with the Har, Hov, Kca
    /// and Tfe descriptors, in the same order.
    /// </summary>
    public override void DefineMembers ( )  { AddField ( StringTable.Get(619331067) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910474) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(619431210) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910524) , BindingKind . ReadWrite ) ; }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
}
