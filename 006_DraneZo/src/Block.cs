/// <summary>
/// Holds an array of content streams, an owner and an integer length as public mutable fields.
/// </summary>
internal sealed class Block
{
    public ContentStream[] Streams;
    public BlockOwner Owner;
    public int Length;
}
