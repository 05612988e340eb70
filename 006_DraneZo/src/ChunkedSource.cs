/*
 * Expands the node's own children into one copy per whole chunk of its length, and reports as
 * height the tallest of those copies. Processing children only adds the converted amount to the
 * length.
 */
using System.Collections.Generic;

internal sealed class ChunkedSource : GraphNode
{
    private int chunkSize;

    public void SetChunkSize(int size) => this.chunkSize = size;

    public int GetChunkSize() => chunkSize;

    public override int GetHeight()
    {
        int height = 0;
        foreach (GraphNodeBase node in GetNodes())
        {
            if (height < node.GetHeight())
            {
                height = node.GetHeight();
            }
        }
        return height;
    }

    public override List<GraphNodeBase> GetNodes()
    {
        // Integer division, so a length of 10 with chunk size 4 gives 2 copies. SetChunkSize must
        // set a non-zero size first, or this division throws.
        int count = GetLength() / chunkSize;
        var nodes = new List<GraphNodeBase>();
        for (int i = 0; i < count; i++)
        {
            nodes.AddRange((IEnumerable<GraphNodeBase>)Children);
        }
        return nodes;
    }

    public override bool ProcessChildren(double amount, int start, int end)
    {
        SetLength(GetLength() + MathHelper2.ToInt(amount));
        return false;
    }
}
