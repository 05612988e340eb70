/// <summary>
/// A render command whose type name is the same key FontLoader uses for its start-point operator;
/// it declares two gre arguments, and when run it takes both from the context and passes them to
/// gmnv.
/// </summary>
[System.Serializable]
internal sealed class MoveToCommand : RenderCommand
{
    private bool initialized;
    public MoveToCommand()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetTypeName()
    {
        return StringTable2.ezih(936697388);
    }

    private void InitializeTypes()
    {
        exqv = new System.Type[] { typeof(gre), typeof(gre) };
    }

    public override bool ReadPair(RenderContext2 context)
    {
        // The later argument comes off first, so second is read before first and the two are
        // passed in their original order.
        gre second = context.__n33697f60bafda6c1f34f4277();
        gre first = context.__n33697f60bafda6c1f34f4277();
        context.__nbe1c1b86f41853dd978333d3().__n1723b0b163b4e609baf0ed2d().gmnv(first.__n5c01140231049b73e5d12609(), second.__n5c01140231049b73e5d12609());
        return true;
    }
}
