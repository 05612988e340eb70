/// <summary>
/// Empty abstract base with a protected constructor, so only subclasses can create instances.
/// </summary>
internal abstract class RecordBase2
{
    protected RecordBase2()
    {
    }
}
