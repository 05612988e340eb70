/// <summary>
/// Supplies a fixed lookup table for the integers 120695 through 120798, returned from the
/// CreateEntries override of RangeTableBase. Apart from the Disallowed pair 120780–120781, every
/// entry is Mapped to a single target, and many keys share one: 952 alone is the target of six
/// keys. The last seventeen keys map onto 48–57 in order, then restart at 48 and end at 54. Reading
/// RangeValidator's bounds as inclusive, entries ascend and cover the span with no gaps or
/// overlaps.
/// </summary>
internal sealed class MathAlphanumericMappings : RangeTableBase<MathAlphanumericMappings>
{
    /// <summary>
    /// Returns a new array on each call. Every Mapped entry carries a one-element array, so each
    /// key yields exactly one replacement value; no entry here is marked Valid.
    /// </summary>
    protected override ResolvedBinding[] CreateEntries()
    {
        // Keys follow repeating blocks: 120720–120736 map to 945–961 in order, 120737 maps back to
        // 952, and 120738–120744 continue at 963–969, skipping 962. The three RangeValidator
        // entries each send two keys to one target: 120705–120706 and 120763–120764 to 963, and
        // 120778–120779 to 989. The six keys after each 8706 entry map to 949, 952, 954, 966, 961
        // and 960 in that order.
        return new ResolvedBinding[]
        {
            new ResolvedBinding(new IndexComparer(120695), EntryFlags.Mapped, new int[]
            {
                952
            }),
            new ResolvedBinding(new IndexComparer(120696), EntryFlags.Mapped, new int[]
            {
                953
            }),
            new ResolvedBinding(new IndexComparer(120697), EntryFlags.Mapped, new int[]
            {
                954
            }),
            new ResolvedBinding(new IndexComparer(120698), EntryFlags.Mapped, new int[]
            {
                955
            }),
            new ResolvedBinding(new IndexComparer(120699), EntryFlags.Mapped, new int[]
            {
                956
            }),
            new ResolvedBinding(new IndexComparer(120700), EntryFlags.Mapped, new int[]
            {
                957
            }),
            new ResolvedBinding(new IndexComparer(120701), EntryFlags.Mapped, new int[]
            {
                958
            }),
            new ResolvedBinding(new IndexComparer(120702), EntryFlags.Mapped, new int[]
            {
                959
            }),
            new ResolvedBinding(new IndexComparer(120703), EntryFlags.Mapped, new int[]
            {
                960
            }),
            new ResolvedBinding(new IndexComparer(120704), EntryFlags.Mapped, new int[]
            {
                961
            }),
            new ResolvedBinding(new RangeValidator(120705, 120706), EntryFlags.Mapped, new int[]
            {
                963
            }),
            new ResolvedBinding(new IndexComparer(120707), EntryFlags.Mapped, new int[]
            {
                964
            }),
            new ResolvedBinding(new IndexComparer(120708), EntryFlags.Mapped, new int[]
            {
                965
            }),
            new ResolvedBinding(new IndexComparer(120709), EntryFlags.Mapped, new int[]
            {
                966
            }),
            new ResolvedBinding(new IndexComparer(120710), EntryFlags.Mapped, new int[]
            {
                967
            }),
            new ResolvedBinding(new IndexComparer(120711), EntryFlags.Mapped, new int[]
            {
                968
            }),
            new ResolvedBinding(new IndexComparer(120712), EntryFlags.Mapped, new int[]
            {
                969
            }),
            new ResolvedBinding(new IndexComparer(120713), EntryFlags.Mapped, new int[]
            {
                8706
            }),
            new ResolvedBinding(new IndexComparer(120714), EntryFlags.Mapped, new int[]
            {
                949
            }),
            new ResolvedBinding(new IndexComparer(120715), EntryFlags.Mapped, new int[]
            {
                952
            }),
            new ResolvedBinding(new IndexComparer(120716), EntryFlags.Mapped, new int[]
            {
                954
            }),
            new ResolvedBinding(new IndexComparer(120717), EntryFlags.Mapped, new int[]
            {
                966
            }),
            new ResolvedBinding(new IndexComparer(120718), EntryFlags.Mapped, new int[]
            {
                961
            }),
            new ResolvedBinding(new IndexComparer(120719), EntryFlags.Mapped, new int[]
            {
                960
            }),
            new ResolvedBinding(new IndexComparer(120720), EntryFlags.Mapped, new int[]
            {
                945
            }),
            new ResolvedBinding(new IndexComparer(120721), EntryFlags.Mapped, new int[]
            {
                946
            }),
            new ResolvedBinding(new IndexComparer(120722), EntryFlags.Mapped, new int[]
            {
                947
            }),
            new ResolvedBinding(new IndexComparer(120723), EntryFlags.Mapped, new int[]
            {
                948
            }),
            new ResolvedBinding(new IndexComparer(120724), EntryFlags.Mapped, new int[]
            {
                949
            }),
            new ResolvedBinding(new IndexComparer(120725), EntryFlags.Mapped, new int[]
            {
                950
            }),
            new ResolvedBinding(new IndexComparer(120726), EntryFlags.Mapped, new int[]
            {
                951
            }),
            new ResolvedBinding(new IndexComparer(120727), EntryFlags.Mapped, new int[]
            {
                952
            }),
            new ResolvedBinding(new IndexComparer(120728), EntryFlags.Mapped, new int[]
            {
                953
            }),
            new ResolvedBinding(new IndexComparer(120729), EntryFlags.Mapped, new int[]
            {
                954
            }),
            new ResolvedBinding(new IndexComparer(120730), EntryFlags.Mapped, new int[]
            {
                955
            }),
            new ResolvedBinding(new IndexComparer(120731), EntryFlags.Mapped, new int[]
            {
                956
            }),
            new ResolvedBinding(new IndexComparer(120732), EntryFlags.Mapped, new int[]
            {
                957
            }),
            new ResolvedBinding(new IndexComparer(120733), EntryFlags.Mapped, new int[]
            {
                958
            }),
            new ResolvedBinding(new IndexComparer(120734), EntryFlags.Mapped, new int[]
            {
                959
            }),
            new ResolvedBinding(new IndexComparer(120735), EntryFlags.Mapped, new int[]
            {
                960
            }),
            new ResolvedBinding(new IndexComparer(120736), EntryFlags.Mapped, new int[]
            {
                961
            }),
            new ResolvedBinding(new IndexComparer(120737), EntryFlags.Mapped, new int[]
            {
                952
            }),
            new ResolvedBinding(new IndexComparer(120738), EntryFlags.Mapped, new int[]
            {
                963
            }),
            new ResolvedBinding(new IndexComparer(120739), EntryFlags.Mapped, new int[]
            {
                964
            }),
            new ResolvedBinding(new IndexComparer(120740), EntryFlags.Mapped, new int[]
            {
                965
            }),
            new ResolvedBinding(new IndexComparer(120741), EntryFlags.Mapped, new int[]
            {
                966
            }),
            new ResolvedBinding(new IndexComparer(120742), EntryFlags.Mapped, new int[]
            {
                967
            }),
            new ResolvedBinding(new IndexComparer(120743), EntryFlags.Mapped, new int[]
            {
                968
            }),
            new ResolvedBinding(new IndexComparer(120744), EntryFlags.Mapped, new int[]
            {
                969
            }),
            new ResolvedBinding(new IndexComparer(120745), EntryFlags.Mapped, new int[]
            {
                8711
            }),
            new ResolvedBinding(new IndexComparer(120746), EntryFlags.Mapped, new int[]
            {
                945
            }),
            new ResolvedBinding(new IndexComparer(120747), EntryFlags.Mapped, new int[]
            {
                946
            }),
            new ResolvedBinding(new IndexComparer(120748), EntryFlags.Mapped, new int[]
            {
                947
            }),
            new ResolvedBinding(new IndexComparer(120749), EntryFlags.Mapped, new int[]
            {
                948
            }),
            new ResolvedBinding(new IndexComparer(120750), EntryFlags.Mapped, new int[]
            {
                949
            }),
            new ResolvedBinding(new IndexComparer(120751), EntryFlags.Mapped, new int[]
            {
                950
            }),
            new ResolvedBinding(new IndexComparer(120752), EntryFlags.Mapped, new int[]
            {
                951
            }),
            new ResolvedBinding(new IndexComparer(120753), EntryFlags.Mapped, new int[]
            {
                952
            }),
            new ResolvedBinding(new IndexComparer(120754), EntryFlags.Mapped, new int[]
            {
                953
            }),
            new ResolvedBinding(new IndexComparer(120755), EntryFlags.Mapped, new int[]
            {
                954
            }),
            new ResolvedBinding(new IndexComparer(120756), EntryFlags.Mapped, new int[]
            {
                955
            }),
            new ResolvedBinding(new IndexComparer(120757), EntryFlags.Mapped, new int[]
            {
                956
            }),
            new ResolvedBinding(new IndexComparer(120758), EntryFlags.Mapped, new int[]
            {
                957
            }),
            new ResolvedBinding(new IndexComparer(120759), EntryFlags.Mapped, new int[]
            {
                958
            }),
            new ResolvedBinding(new IndexComparer(120760), EntryFlags.Mapped, new int[]
            {
                959
            }),
            new ResolvedBinding(new IndexComparer(120761), EntryFlags.Mapped, new int[]
            {
                960
            }),
            new ResolvedBinding(new IndexComparer(120762), EntryFlags.Mapped, new int[]
            {
                961
            }),
            new ResolvedBinding(new RangeValidator(120763, 120764), EntryFlags.Mapped, new int[]
            {
                963
            }),
            new ResolvedBinding(new IndexComparer(120765), EntryFlags.Mapped, new int[]
            {
                964
            }),
            new ResolvedBinding(new IndexComparer(120766), EntryFlags.Mapped, new int[]
            {
                965
            }),
            new ResolvedBinding(new IndexComparer(120767), EntryFlags.Mapped, new int[]
            {
                966
            }),
            new ResolvedBinding(new IndexComparer(120768), EntryFlags.Mapped, new int[]
            {
                967
            }),
            new ResolvedBinding(new IndexComparer(120769), EntryFlags.Mapped, new int[]
            {
                968
            }),
            new ResolvedBinding(new IndexComparer(120770), EntryFlags.Mapped, new int[]
            {
                969
            }),
            new ResolvedBinding(new IndexComparer(120771), EntryFlags.Mapped, new int[]
            {
                8706
            }),
            new ResolvedBinding(new IndexComparer(120772), EntryFlags.Mapped, new int[]
            {
                949
            }),
            new ResolvedBinding(new IndexComparer(120773), EntryFlags.Mapped, new int[]
            {
                952
            }),
            new ResolvedBinding(new IndexComparer(120774), EntryFlags.Mapped, new int[]
            {
                954
            }),
            new ResolvedBinding(new IndexComparer(120775), EntryFlags.Mapped, new int[]
            {
                966
            }),
            new ResolvedBinding(new IndexComparer(120776), EntryFlags.Mapped, new int[]
            {
                961
            }),
            new ResolvedBinding(new IndexComparer(120777), EntryFlags.Mapped, new int[]
            {
                960
            }),
            new ResolvedBinding(new RangeValidator(120778, 120779), EntryFlags.Mapped, new int[]
            {
                989
            }),
            new ResolvedBinding(new RangeValidator(120780, 120781), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(120782), EntryFlags.Mapped, new int[]
            {
                48
            }),
            new ResolvedBinding(new IndexComparer(120783), EntryFlags.Mapped, new int[]
            {
                49
            }),
            new ResolvedBinding(new IndexComparer(120784), EntryFlags.Mapped, new int[]
            {
                50
            }),
            new ResolvedBinding(new IndexComparer(120785), EntryFlags.Mapped, new int[]
            {
                51
            }),
            new ResolvedBinding(new IndexComparer(120786), EntryFlags.Mapped, new int[]
            {
                52
            }),
            new ResolvedBinding(new IndexComparer(120787), EntryFlags.Mapped, new int[]
            {
                53
            }),
            new ResolvedBinding(new IndexComparer(120788), EntryFlags.Mapped, new int[]
            {
                54
            }),
            new ResolvedBinding(new IndexComparer(120789), EntryFlags.Mapped, new int[]
            {
                55
            }),
            new ResolvedBinding(new IndexComparer(120790), EntryFlags.Mapped, new int[]
            {
                56
            }),
            new ResolvedBinding(new IndexComparer(120791), EntryFlags.Mapped, new int[]
            {
                57
            }),
            new ResolvedBinding(new IndexComparer(120792), EntryFlags.Mapped, new int[]
            {
                48
            }),
            new ResolvedBinding(new IndexComparer(120793), EntryFlags.Mapped, new int[]
            {
                49
            }),
            new ResolvedBinding(new IndexComparer(120794), EntryFlags.Mapped, new int[]
            {
                50
            }),
            new ResolvedBinding(new IndexComparer(120795), EntryFlags.Mapped, new int[]
            {
                51
            }),
            new ResolvedBinding(new IndexComparer(120796), EntryFlags.Mapped, new int[]
            {
                52
            }),
            new ResolvedBinding(new IndexComparer(120797), EntryFlags.Mapped, new int[]
            {
                53
            }),
            new ResolvedBinding(new IndexComparer(120798), EntryFlags.Mapped, new int[]
            {
                54
            })
        };
    }
}
