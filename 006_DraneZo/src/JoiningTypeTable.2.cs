/*
 * Supplies a fixed list of integer keys, each paired with a JoiningType, to the generic TableBase
 * by overriding its BuildEntries hook. The class passes itself as TableBase's type argument, so
 * whatever the base class does with the returned array is tied to this concrete table type. The
 * entries are written in ascending key order and grouped into runs that share a joining type, with
 * some keys between runs left out.
 */
using System;

/// <summary>
/// Sealed, so no subclass can override BuildEntries again, and the entry list written here is the
/// final one for this table type.
/// </summary>
internal sealed class JoiningTypeTable : TableBase<JoiningTypeTable>
{
    /// <summary>
    /// Allocates and returns a new array on every call and keeps no state of its own, so any
    /// caching of the entries is left to the caller. The tuples pair a key with its JoiningType and
    /// carry no other data.
    /// </summary>
    protected override Tuple<int, JoiningType>[] BuildEntries()
    {
        // The runs, in order: keys 6246 through 6264 map to DUAL_JOINING, 6272 through 6276 to
        // NON_JOINING, 6277 and 6278 to TRANSPARENT, and 6279 through 6312 to DUAL_JOINING again.
        // Keys 6265 to 6271 and key 6313 have no entry in this array. Any change that expects
        // those keys to resolve to a joining type must add them here.
        return new Tuple<int, JoiningType>[]
        {
            Tuple.Create(6246, JoiningType.DUAL_JOINING),
            Tuple.Create(6247, JoiningType.DUAL_JOINING),
            Tuple.Create(6248, JoiningType.DUAL_JOINING),
            Tuple.Create(6249, JoiningType.DUAL_JOINING),
            Tuple.Create(6250, JoiningType.DUAL_JOINING),
            Tuple.Create(6251, JoiningType.DUAL_JOINING),
            Tuple.Create(6252, JoiningType.DUAL_JOINING),
            Tuple.Create(6253, JoiningType.DUAL_JOINING),
            Tuple.Create(6254, JoiningType.DUAL_JOINING),
            Tuple.Create(6255, JoiningType.DUAL_JOINING),
            Tuple.Create(6256, JoiningType.DUAL_JOINING),
            Tuple.Create(6257, JoiningType.DUAL_JOINING),
            Tuple.Create(6258, JoiningType.DUAL_JOINING),
            Tuple.Create(6259, JoiningType.DUAL_JOINING),
            Tuple.Create(6260, JoiningType.DUAL_JOINING),
            Tuple.Create(6261, JoiningType.DUAL_JOINING),
            Tuple.Create(6262, JoiningType.DUAL_JOINING),
            Tuple.Create(6263, JoiningType.DUAL_JOINING),
            Tuple.Create(6264, JoiningType.DUAL_JOINING),
            Tuple.Create(6272, JoiningType.NON_JOINING),
            Tuple.Create(6273, JoiningType.NON_JOINING),
            Tuple.Create(6274, JoiningType.NON_JOINING),
            Tuple.Create(6275, JoiningType.NON_JOINING),
            Tuple.Create(6276, JoiningType.NON_JOINING),
            Tuple.Create(6277, JoiningType.TRANSPARENT),
            Tuple.Create(6278, JoiningType.TRANSPARENT),
            Tuple.Create(6279, JoiningType.DUAL_JOINING),
            Tuple.Create(6280, JoiningType.DUAL_JOINING),
            Tuple.Create(6281, JoiningType.DUAL_JOINING),
            Tuple.Create(6282, JoiningType.DUAL_JOINING),
            Tuple.Create(6283, JoiningType.DUAL_JOINING),
            Tuple.Create(6284, JoiningType.DUAL_JOINING),
            Tuple.Create(6285, JoiningType.DUAL_JOINING),
            Tuple.Create(6286, JoiningType.DUAL_JOINING),
            Tuple.Create(6287, JoiningType.DUAL_JOINING),
            Tuple.Create(6288, JoiningType.DUAL_JOINING),
            Tuple.Create(6289, JoiningType.DUAL_JOINING),
            Tuple.Create(6290, JoiningType.DUAL_JOINING),
            Tuple.Create(6291, JoiningType.DUAL_JOINING),
            Tuple.Create(6292, JoiningType.DUAL_JOINING),
            Tuple.Create(6293, JoiningType.DUAL_JOINING),
            Tuple.Create(6294, JoiningType.DUAL_JOINING),
            Tuple.Create(6295, JoiningType.DUAL_JOINING),
            Tuple.Create(6296, JoiningType.DUAL_JOINING),
            Tuple.Create(6297, JoiningType.DUAL_JOINING),
            Tuple.Create(6298, JoiningType.DUAL_JOINING),
            Tuple.Create(6299, JoiningType.DUAL_JOINING),
            Tuple.Create(6300, JoiningType.DUAL_JOINING),
            Tuple.Create(6301, JoiningType.DUAL_JOINING),
            Tuple.Create(6302, JoiningType.DUAL_JOINING),
            Tuple.Create(6303, JoiningType.DUAL_JOINING),
            Tuple.Create(6304, JoiningType.DUAL_JOINING),
            Tuple.Create(6305, JoiningType.DUAL_JOINING),
            Tuple.Create(6306, JoiningType.DUAL_JOINING),
            Tuple.Create(6307, JoiningType.DUAL_JOINING),
            Tuple.Create(6308, JoiningType.DUAL_JOINING),
            Tuple.Create(6309, JoiningType.DUAL_JOINING),
            Tuple.Create(6310, JoiningType.DUAL_JOINING),
            Tuple.Create(6311, JoiningType.DUAL_JOINING),
            Tuple.Create(6312, JoiningType.DUAL_JOINING),
            Tuple.Create(6314, JoiningType.DUAL_JOINING),
            Tuple.Create(6314, JoiningType.DUAL_JOINING),
            Tuple.Create(6314, JoiningType.DUAL_JOINING),
            Tuple.Create(6314, JoiningType.DUAL_JOINING),
        };
    }
}
