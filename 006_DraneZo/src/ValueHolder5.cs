/// <summary>
/// Holds a long value and its owning TransferRecord, each read and written through same-named
/// overloads.
/// </summary>
internal sealed class ValueHolder5
{
    private long value;
    private TransferRecord owner;

    public long Value()
    {
        return value;
    }

    public void Value(long value)
    {
        this.value = value;
    }

    public TransferRecord Owner()
    {
        return owner;
    }

    public void Owner(TransferRecord owner)
    {
        this.owner = owner;
    }
}
