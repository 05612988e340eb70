/*
 * Serializes a block as an ascending, numbered list of entries. For each non-empty target of the
 * styles part it first serializes a BlockBuilder holding that target's blocks. It then merges
 * those results with its own registered children into one sorted map. Children must be added
 * through AddChild before Serialize runs.
 */
using System.Collections.Generic;

internal sealed class ChildBlockWriter : IBlock
{
    public ChildBlockWriter(DocumentContext5 context, IBlock parent, DataTarget target)
        : base(context, parent, target)
    {
    }

    public override void Serialize(AttributeWriter writer)
    {
        // Target ids and child ids share one map, so SortedDictionary.Add throws ArgumentException
        // when a child id equals a target id.
        SortedDictionary<int, string> sortedDictionary = new SortedDictionary<int, string>();
        foreach (DataTarget dataTarget in this.gqpl().GetStylesPart().cnkp())
        {
            if (dataTarget.czic().Count == 0)
            {
                continue;
            }
            BlockBuilder builder = new BlockBuilder(this.gqpl());
            foreach (IBlock child in dataTarget.czic())
            {
                builder.ccve(child);
            }
            // Each builder writes its output before this block opens its own output on the writer.
            builder.Serialize(writer);
            sortedDictionary.Add(dataTarget.czhy(), builder.gqpn());
        }
        writer.dvyu(this);
        writer.fjjm();
        writer.fjji(StringTable5.Lookup(-845081520));
        foreach (KeyValuePair<int, IBlock> keyValuePair in this.children)
        {
            sortedDictionary.Add(keyValuePair.Key, keyValuePair.Value.gqpn());
        }
        // Entries come out in ascending key order, so keys 7, 2, 5 are written as 2, 5, 7, and
        // each key is written as a float.
        foreach (KeyValuePair<int, string> keyValuePair2 in sortedDictionary)
        {
            writer.fjji(StringTable5.Lookup(-844756260));
            writer.fjji((float)keyValuePair2.Key);
            writer.fjji(StringTable5.Lookup(-844756260));
            writer.fjji(keyValuePair2.Value);
        }
        writer.fjji(StringTable5.Lookup(-844753667));
        writer.fjjn();
        writer.dvyv();
    }

    internal void AddChild(int id, IBlock block)
    {
        if (block == null)
        {
            return;
        }
        // A null block is ignored, and reusing an id replaces the earlier block without throwing.
        this.children[id] = block;
    }

    private readonly SortedDictionary<int, IBlock> children = new SortedDictionary<int, IBlock>();
}
