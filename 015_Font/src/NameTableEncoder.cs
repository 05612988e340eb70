/*
 * Sets up a GuardedDecoder with one ASCII suffix, three ASCII prefixes and a single
 * TextAccumulator child. Each attached TextAccumulator's text is recorded as a FontCommand in the
 * ContextHolder. Reset creates a fresh ContextHolder, so Reset or SetStateStore must run before
 * OnAttach receives a TextAccumulator; otherwise GetStateStore() returns null.
 */
using System.Text;

internal sealed class NameTableEncoder : GuardedDecoder
{
    private ContextHolder stateStore;

    public NameTableEncoder(ParseOptions reader, GuardedDecoder encoding)
        : base(reader, encoding)
    {
        Suffixes = new byte[][] { Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182275)) };
        Prefixes = new byte[][] { Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182610)), Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182631)), Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182651)) };
        SetChildren(new SearchNode[] { new TextAccumulator(reader, this) });
    }

    public ContextHolder GetStateStore()
    {
        return stateStore;
    }

    public void SetStateStore(ContextHolder store)
    {
        stateStore = store;
    }

    public override void Reset()
    {
        stateStore = new ContextHolder();
        base.Reset();
    }

    protected override void Advance(int stringSid)
    {
        base.Advance(stringSid);
    }

    /// <summary>
    /// Objects other than TextAccumulator go to the base without being recorded.
    /// </summary>
    public override void OnAttach(object stringSid)
    {
        TextAccumulator sidValue = stringSid as TextAccumulator;

        if (sidValue != null)
        {
            FontCommand s = new FontCommand();
            s.gbt(sidValue.GetText());
            s.gbv(default(EntryKind));
            GetStateStore().Context().Add(s);
        }

        base.OnAttach(stringSid);
    }
}
