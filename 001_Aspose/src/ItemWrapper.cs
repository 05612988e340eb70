/// <summary>
/// Record that carries a FileFormatVersion, which GetValue returns unchanged.
/// </summary>
internal sealed class ItemWrapper : RecordBase3
{
    private readonly FileFormatVersion down;

    public ItemWrapper(RandomSource3 type, FileFormatVersion down) : base(type, 256)
    {
        this.down = down;
    }

    public FileFormatVersion GetValue()
    {
        return down;
    }
}
