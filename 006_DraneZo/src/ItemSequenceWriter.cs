/// <summary>
/// On Abort, hands source.fklz() to target.buyk, then each element of source.fklx() in index order.
/// </summary>
internal sealed class ItemSequenceWriter : IAbortable
{
    private ukt source;
    private fat target;

    public ItemSequenceWriter(ukt value, fat buffer)
    {
        source = value;
        target = buffer;
    }

    public void Abort()
    {
        target.buyk(source.fklz());

        for (int i = 0; i < source.fklx().Length; i++)
        {
            target.buyk(source.fklx()[i]);
        }
    }
}
