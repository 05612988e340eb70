internal sealed partial class LcwDescriptor : BaseFieldMapping {
    static LcwDescriptor ( )  { elementType = typeof(Lcw); }
    /// <summary>
    /// Registers no fields, so the mapping is described only by its element type and the
    /// ObjectPrototype2.ObjectType base.
    /// </summary>
    public override void DefineMembers ( )  { }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
}
