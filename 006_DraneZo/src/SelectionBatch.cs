/*
 * Groups nodes into nested batches. While at least one BeginBatch is open, AddToBatch enters the
 * ThreadStreamWrapper of each node's first source and records the node; the EndBatch that closes
 * the outermost batch exits those streams.
 */
using System.Collections.Generic;

internal sealed class SelectionBatch
{
    public SelectionBatch()
    {
    }

    public void BeginBatch()
    {
        this.batchDepth++;
    }

    public void AddToBatch(IDocumentNode3 node)
    {
        // Nodes added with no open batch, or whose first stream is no ThreadStreamWrapper, are
        // neither entered nor recorded.
        bool flag = this.batchDepth > 0;
        if (flag)
        {
            var oms = node.Context().GetSources()[0].GetStream() as ThreadStreamWrapper;

            bool flag2 = oms != null;
            if (flag2)
            {
                oms.Enter();
                batchItems.Add(node);
            }
        }
    }

    public void EndBatch()
    {
        bool flag = this.batchDepth > 0;
        if (flag)
        {
            // Depth never drops below 0; with Begin, Begin, End, End only the second End releases.
            this.batchDepth--;
        }
        bool flag2 = this.batchDepth == 0;
        if (flag2)
        {
            // The list is cleared after the loop, so a later batch does not exit these streams again.
            foreach (IDocumentNode3 text in this.batchItems)
            {
                var oms = (text.Context().GetSources()[0].GetStream() as ThreadStreamWrapper);
                bool flag3 = oms != null;
                if (flag3)
                {
                    oms.Exit();
                }
            }
            this.batchItems.Clear();
        }
    }

    private int batchDepth;

    private readonly List<IDocumentNode3> batchItems = [];
}
