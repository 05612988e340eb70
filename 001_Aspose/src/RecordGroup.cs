/*
 * Pairs a block height with a list of StringBundle entries, starting empty.
 */
using System.Collections.Generic;

internal sealed class RecordGroup
{
    internal int blockHeight;
    internal List<StringBundle> Entries;

    internal RecordGroup()
    {
        Entries = new List<StringBundle>();
    }
}
