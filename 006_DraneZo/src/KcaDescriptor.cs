internal sealed partial class KcaDescriptor : BaseFieldMapping {
    static KcaDescriptor ( )  { elementType = typeof(Kca); }
    /// <summary>
    /// Has the same field list as Har and Hov; this descriptor differs only in the element type
    /// fixed by its static constructor.
    /// </summary>
    public override void DefineMembers ( )  { AddField ( StringTable.Get(619431210) , BindingKind . ReadWrite ) ;
        AddField ( StringTable.Get(618910524) , BindingKind . ReadWrite ) ; }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
}
