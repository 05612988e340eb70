/// <summary>
/// Describes a serializable type with type id 2, whose name comes from a resource string lookup.
/// </summary>
internal sealed class ArrayBufferTypeInfo : TypeInfoBase
{
    public override bool IsSerializable()
    {
        return true;
    }
    public override ushort TypeId()
    {
        return 2;
    }
    public override string TypeName()
    {
        return ResourceStrings.gjzz(1336695625);
    }
}
