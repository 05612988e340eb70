internal sealed partial class PcbDescriptor : BaseFieldMapping {
    /// <summary>
    /// The element type is fixed once per process, and no fields are declared.
    /// </summary>
    static PcbDescriptor ( )  { elementType = typeof(Pcb); }
    public override void DefineMembers ( )  { }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType ( )  { return elementType ; }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType ( )  { return ObjectPrototype2.ObjectType ; }
}
