/// <summary>
/// Holds a short priority, a signed-byte level and a fixed flag; as a struct, it is copied by value
/// on assignment.
/// </summary>
internal struct LayoutInfo3
{
    public short Priority;
    public sbyte Level;
    public bool IsFixed;
}
