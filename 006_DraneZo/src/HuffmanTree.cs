/// <summary>
/// Keeps an adaptive Huffman tree in a heap-shaped array: node 1 is the root, node j's parent is
/// j/2, internal node k has children 2k and 2k+1, and leaves fill slots count to 2count-1, with
/// leaves[s] holding symbol s's slot. The constructor sets the starting weights, UpdateWeight
/// raises a leaf and its ancestors by one, and SwapNodes moves node contents while repairing the
/// links.
/// </summary>
internal sealed class HuffmanTree
{
    public struct HuffmanNode
    {
        public short Parent;

        public short Left;

        public short Right;

        public short Symbol;

        public int Weight;
    }

    public HuffmanNode[] nodes;

    public short[] leaves;

    private int symbolCount;

    public HuffmanTree(int count)
    {
        symbolCount = count;
        // When count is between 258 and 511 the starting weights are skewed instead of uniform.
        // For example, count 300 gives HighestBitIndex(43), which is 6.
        int num = ((count > 257 && count < 512) ? HighestBitIndex(count - 257) : 0);
        leaves = new short[count];
        int num2 = 2 * count;
        nodes = new HuffmanNode[num2];
        for (int i = 0; i < num2; i++)
        {
            nodes[i] = default(HuffmanNode);
        }
        for (int j = 2; j < num2; j++)
        {
            nodes[j].Parent = (short)(j / 2);
            nodes[j].Weight = 1;
        }
        for (int k = 1; k < count; k++)
        {
            nodes[k].Left = (short)(2 * k);
            nodes[k].Right = (short)(2 * k + 1);
        }
        for (int l = 0; l < count; l++)
        {
            nodes[l].Symbol = -1;
            nodes[count + l].Symbol = (short)l;
            nodes[count + l].Left = -1;
            nodes[count + l].Right = -1;
            leaves[l] = (short)(count + l);
        }
        // Internal weights set to 1 above become the sums of their leaves, so the root starts at
        // count.
        ComputeWeight(1);
        // num acts only as a flag here. In that range count-257 is at least 1, so every count from
        // 258 to 511 takes this branch.
        if (num != 0)
        {
            UpdateWeight(leaves[256]);
            UpdateWeight(leaves[257]);
            for (int m = 0; m < 12; m++)
            {
                UpdateWeight(leaves[count - 3]);
            }
            for (int n = 0; n < 6; n++)
            {
                UpdateWeight(leaves[count - 2]);
            }
            return;
        }
        // Otherwise each leaf is raised twice, so every symbol starts at weight 3.
        for (int num3 = 0; num3 < 2; num3++)
        {
            for (int num4 = 0; num4 < count; num4++)
            {
                UpdateWeight(leaves[num4]);
            }
        }
    }

    /// <summary>
    /// Returns the 1-based position of the highest set bit, or 1 for a value of 0 or 1; for
    /// example, 8 gives 4.
    /// </summary>
    public static int HighestBitIndex(int value)
    {
        int num = 32;
        while (num > 1 && (value & (1 << num - 1)) == 0)
        {
            num--;
        }
        return num;
    }

    public void UpdateWeight(int index)
    {
        while (index != 1)
        {
            int num = nodes[index].Weight;
            int num2 = index - 1;
            // On a tie with the node before it, the scan walks left to the first node of that
            // equal-weight run and swaps there unless that node is the root. For example, weights
            // 4,3,3,3 at slots 5 to 8 send node 8 to slot 6.
            if (nodes[num2].Weight == num)
            {
                do
                {
                    num2--;
                }
                while (nodes[num2].Weight == num);
                num2++;
                if (num2 > 1)
                {
                    SwapNodes(index, num2);
                    index = num2;
                }
            }
            num++;
            nodes[index].Weight = num;
            index = nodes[index].Parent;
        }
        nodes[index].Weight++;
    }

    private int ComputeWeight(int index)
    {
        if (nodes[index].Symbol < 0)
        {
            nodes[index].Weight = ComputeWeight(nodes[index].Left) + ComputeWeight(nodes[index].Right);
        }
        return nodes[index].Weight;
    }

    /// <summary>
    /// Each slot keeps its own Parent, so the shape stays fixed. A moved internal node re-points
    /// its children, and a moved leaf updates leaves[].
    /// </summary>
    private void SwapNodes(int first, int second)
    {
        short firstParent = nodes[first].Parent;
        short secondParent = nodes[second].Parent;
        HuffmanNode node = nodes[first];
        nodes[first] = nodes[second];
        nodes[second] = node;
        nodes[first].Parent = firstParent;
        nodes[second].Parent = secondParent;
        int num = nodes[first].Symbol;
        if (num < 0)
        {
            nodes[nodes[first].Left].Parent = (short)first;
            nodes[nodes[first].Right].Parent = (short)first;
        }
        else
        {
            leaves[num] = (short)first;
        }
        num = nodes[second].Symbol;
        if (num < 0)
        {
            nodes[nodes[second].Left].Parent = (short)second;
            nodes[nodes[second].Right].Parent = (short)second;
        }
        else
        {
            leaves[num] = (short)second;
        }
    }
}
