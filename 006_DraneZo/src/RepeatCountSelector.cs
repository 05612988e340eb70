/// <summary>
/// One-slot count provider returning the base Count when the context's repeat flag is set, and 1
/// otherwise.
/// </summary>
internal sealed class RepeatCountSelector : CountProviderBase
{
    public override string GetKeyword()
    {
        return StringTable2.GetString2(2121857897);
    }

    public override int GetSlotCount()
    {
        return 1;
    }

    public override int GetCount(CountContext context)
    {
        if ((bool)context.GetRepeatFlag())
        {
            return Count;
        }
        return 1;
    }
}
