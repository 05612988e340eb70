/// <summary>
/// Subclass of ByteSequenceHasher whose Create returns a new instance on every call.
/// </summary>
internal sealed class ActionFactory : ByteSequenceHasher
{
    public static ActionFactory Create()
    {
        return new ActionFactory();
    }
}
