/*
 * A BaseRecord whose only addition is a fixed type name. Its constructors either parse from a byte
 * array at an offset or build from type, length and version.
 */
using Aspose.Diagram;
internal sealed class NamedRecord11 : BaseRecord
{
    
    public NamedRecord11(byte[] data, int offset, ShapeTextResolver resolver) : base(data, offset, resolver)
    {
    }
    public NamedRecord11(int type, int length, int version, ShapeTextResolver resolver) : base(type, length, version, resolver)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override string TypeName()
    {
        return StringTable.GetString2(-231442301);
    }
}
