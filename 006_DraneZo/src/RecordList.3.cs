/*
 * Reads a list of TItem records. ReadItems calls reader.glrk with ebtm and gets offsets from
 * prq.ebtp. It then creates one TItem per offset, which fills itself through ajnf; the indexer and
 * CopyToArray expose the results.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class RecordList<TItem> : prq
    where TItem : acv, new()
{
    private List<TItem> items = new();

    internal RecordList(long start, long length) : base(start, length)
    {
    }

    public int GetCount()
    {
        return this.items.Count;
    }

    public TItem this[int index] => this.items[index];

    public TItem[] CopyToArray()
    {
        return this.items.ToArray();
    }

    internal override void ReadItems(zzd reader)
    {
        reader.glrk(this.ebtm);

        var offsets = prq.ebtp(reader);

        for (var i = 0; i < offsets.Count; i++)
        {
            var item = new TItem();
            item.ajnf(this.ebtm, offsets[i], reader);

            this.items.Add(item);
        }
    }
}
