/// <summary>
/// Descriptor whose Accept resets the given value stack and always returns 1.
/// </summary>
internal sealed class ResourceCloser : Descriptor3
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1580244412);
    }

    public override int Accept(ValueStack2 stack)
    {
        stack.Reset();
        return 1;
    }
}
