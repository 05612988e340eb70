/// <summary>
/// Adaptive Huffman encoder whose code tree lives in a flat array laid out like a binary heap. The
/// root is at index 1, internal node i starts with children 2i and 2i+1, and the leaves for symbols
/// 0..symbolCount-1 occupy indices symbolCount..2*symbolCount-1, with leaves mapping each symbol to
/// its slot. The constructor builds this tree, sums weights and seeds them with Update calls. Write
/// emits a symbol's root-to-leaf path and then calls Update, which raises weights along that path
/// and uses Swap to move heavier nodes to lower indices. GetCost reads a code length without
/// changing the tree.
/// </summary>
internal sealed class HuffmanEncoder
{
    /// <summary>
    /// Index of the root. Slot 0 keeps weight 0 and stops the equal-weight scan in Update.
    /// </summary>
    private static int root = 1;

    /// <summary>
    /// Holds 2*symbolCount nodes; slot 0 is never part of the tree.
    /// </summary>
    private readonly HuffmanNode[] nodes;
    /// <summary>
    /// Maps a symbol to the index of its leaf node; Swap keeps this current as leaves move.
    /// </summary>
    private readonly short[] leaves;
    private readonly int extraBits;
    private readonly int symbolCount;
    private readonly BitWriter4 writer;

    public HuffmanEncoder(BitWriter4 writer, int symbolCount)
    {
        this.writer = writer;
        this.symbolCount = symbolCount;
        // For 258 to 511 symbols this is the bit count of the highest index above 256, e.g. 300
        // symbols gives BitLength(43) = 6.
        if (symbolCount > 257 && symbolCount < 512)
        {
            extraBits = BitLength(symbolCount - 257);
        }
        else
        {
            extraBits = 0;
        }
        leaves = new short[symbolCount];
        // Example for 4 symbols: nodes 1 to 3 are internal (1 has children 2 and 3, 2 has 4 and 5,
        // 3 has 6 and 7) and leaves 4 to 7 hold symbols 0 to 3.
        int nodeCount = 2 * symbolCount;
        nodes = new HuffmanNode[nodeCount];
        for (int index = 0; index < nodeCount; index++)
        {
            nodes[index] = new HuffmanNode();
        }
        // Parent links and a starting weight of 1 are set for every node except slot 0 and the
        // root, so the root's weight comes only from ComputeWeight.
        for (int index = 2; index < nodeCount; index++)
        {
            nodes[index].parent = (short)(index / 2);
            nodes[index].weight = 1;
        }
        for (int index = 1; index < symbolCount; index++)
        {
            nodes[index].left = (short)(2 * index);
            nodes[index].right = (short)(2 * index + 1);
        }
        for (int index = 0; index < symbolCount; index++)
        {
            nodes[index].symbol = -1;
            nodes[symbolCount + index].symbol = (short)index;
            nodes[symbolCount + index].left = -1;
            nodes[symbolCount + index].right = -1;
            leaves[index] = (short)(symbolCount + index);
        }
        // Sums leaf weights upward, so in the 4-symbol example nodes 2 and 3 get weight 2 and the
        // root gets 4.
        ComputeWeight(root);
        // With 258 to 511 symbols only chosen leaves are boosted: 256 and 257 once, the
        // third-to-last 12 times and the second-to-last 6 times. Otherwise every leaf is counted
        // twice and ends at weight 3.
        if (extraBits != 0)
        {
            Update(leaves[256]);
            Update(leaves[257]);
            for (int index = 0; index < 12; index++)
            {
                Update(leaves[symbolCount - 3]);
            }
            for (int index = 0; index < 6; index++)
            {
                Update(leaves[symbolCount - 2]);
            }
            return;
        }
        for (int pass = 0; pass < 2; pass++)
        {
            for (int index = 0; index < symbolCount; index++)
            {
                Update(leaves[index]);
            }
        }
    }

    private int ComputeWeight(int index)
    {
        // Recurses only through internal nodes, which have symbol -1; leaves return their stored
        // weight.
        if (nodes[index].symbol < 0)
        {
            nodes[index].weight = ComputeWeight(nodes[index].left) + ComputeWeight(nodes[index].right);
        }
        return nodes[index].weight;
    }

    private void Update(int index)
    {
        // Walks from the node to the root and raises each weight by one. Before each increment the
        // node trades places with the lowest-index node of equal weight, so weights still do not
        // grow as the index grows.
        while (index != root)
        {
            int weight = nodes[index].weight;
            int candidate = index - 1;
            // Scans toward lower indices across the run of equal weights; the scan ends at slot 0
            // at the latest, because that weight stays 0.
            if (nodes[candidate].weight == weight)
            {
                do
                {
                    candidate--;
                } while (nodes[candidate].weight == weight);
                candidate++;
                // The root is never swapped; when the run reaches it, the node keeps its place.
                if (candidate > root)
                {
                    Swap(index, candidate);
                    index = candidate;
                }
            }
            weight++;
            nodes[index].weight = weight;
            index = nodes[index].parent;
        }
        // The loop exits on reaching the root, so the root's weight is raised here.
        nodes[index].weight++;
    }

    private void Swap(int first, int second)
    {
        // Parent links belong to positions, not nodes: the node objects trade slots, each slot
        // keeps its own parent, and the moved nodes' children or leaves entries are repointed to
        // the new slots.
        short firstParent = nodes[first].parent;
        short secondParent = nodes[second].parent;
        HuffmanNode node = nodes[first];
        nodes[first] = nodes[second];
        nodes[second] = node;
        nodes[first].parent = firstParent;
        nodes[second].parent = secondParent;
        int symbol = nodes[first].symbol;
        if (symbol < 0)
        {
            nodes[nodes[first].left].parent = (short)first;
            nodes[nodes[first].right].parent = (short)first;
        }
        else
        {
            leaves[symbol] = (short)first;
        }
        symbol = nodes[second].symbol;
        if (symbol < 0)
        {
            nodes[nodes[second].left].parent = (short)second;
            nodes[nodes[second].right].parent = (short)second;
            return;
        }
        leaves[symbol] = (short)second;
    }

    public int GetCost(int symbol)
    {
        int index = leaves[symbol];
        // Counts the edges from the leaf to the root, which is the bit length of the code Write
        // would emit now.
        int depth = 0;
        do
        {
            depth++;
            index = nodes[index].parent;
        } while (index != root);
        // Shifted left 16 bits, so a depth of 9 becomes 589824.
        return depth << 16;
    }

    public void Write(int symbol)
    {
        int index = leaves[symbol];
        int leaf = index;
        // Holds one branch bit per level, true for a right child, so the tree must stay at most 50
        // levels deep.
        bool[] path = new bool[50];
        int depth = 0;
        do
        {
            int parentIndex = nodes[index].parent;
            path[depth++] = nodes[parentIndex].right == index;
            index = parentIndex;
        } while (index != root);
        // Bits were collected from leaf to root, so they are written in reverse to give the
        // root-to-leaf code.
        do
        {
            writer.WriteBit(path[--depth]);
        } while (depth > 0);
        // Weights are updated only after writing, so the emitted code reflects the tree before
        // this occurrence was counted.
        Update(leaf);
    }

    public static int BitLength(int value)
    {
        // Returns one more than the position of the highest set bit, with a minimum of 1: 0 and 1
        // give 1, 43 gives 6 and any negative value gives 32.
        int bits = 32;
        for (; bits > 1; bits--)
        {
            if ((value & 1 << bits - 1) != 0)
            {
                break;
            }
        }
        return bits;
    }

    /// <summary>
    /// Nodes are reference objects, so Swap exchanges references between slots rather than copying
    /// fields.
    /// </summary>
    private sealed class HuffmanNode
    {
        internal short parent;
        internal short left;
        internal short right;
        internal short symbol;
        internal int weight;
    }
}
