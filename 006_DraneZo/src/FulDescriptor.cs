internal sealed partial class FulDescriptor : BaseFieldMapping {
    /// <summary>
    /// The static constructor sets elementType once, before any instance is used; ElementType
    /// returns it.
    /// </summary>
    static FulDescriptor ( )  { elementType = typeof(Ful); }
    /// <summary>
    /// Registers nineteen read-write fields in a fixed order. Several keys near the end are also
    /// registered by the Har, Hov, Kca, Tfe, Kne, Mid, Quz and Pol descriptors, and the final key
    /// is used only here.
    /// </summary>
    public override void DefineMembers ( )  { AddField ( StringTable.Get(618909938) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(619068084) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618909893) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618909867) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910190) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618909884) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618909839) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618909853) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618909816) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618909771) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618909789) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618909731) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618909704) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910205) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(619116055) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(619633917) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(619431210) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910524) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618909720) , BindingKind . ReadWrite ) ; }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    /// <summary>
    /// Points at ObjectPrototype2.ObjectType as the base type, as every descriptor in this set
    /// does.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
}
