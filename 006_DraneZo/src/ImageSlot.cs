/// <summary>
/// Value type that pairs a transform state with a float scale and an integer index.
/// </summary>
internal struct ImageSlot
{
    internal TransformState Transform;
    internal float Scale;
    internal int Index;
}
