/// <summary>
/// Holds two untyped objects and an integer tag.
/// </summary>
internal sealed class ObjectPair
{
    public object First;
    public object Second;
    public int Tag;
}
