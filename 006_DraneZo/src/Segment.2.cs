/// <summary>
/// Value type that pairs an Int32 Indices array with an Int64 Id; copies of the struct share the
/// same array.
/// </summary>
internal struct Segment
{
    public global::System.Int32[] Indices;

    public global::System.Int64 Id;
}
