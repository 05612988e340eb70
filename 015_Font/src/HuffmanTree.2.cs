/// <summary>
/// Holds an adaptive Huffman tree in an array: node n has children 2n and 2n+1 and parent n/2, node
/// 1 is the root, and symbol s starts at leaf max_code + s, with Leaves tracking where it moves.
/// The constructor sums unit leaf weights upward and then raises chosen leaves. For sizes 258 to
/// 511 it raises symbols 256 and 257 once, max_code - 3 twelve times and max_code - 2 six times;
/// for other sizes it raises every leaf twice. IncrementWeight climbs to the root, first swapping
/// with the start of any equal-weight run just below above index 1. GetBitLength(43) is 6.
/// </summary>
internal sealed class HuffmanTree
{
    public HuffmanNode[] Nodes;
    public short[] Leaves;
    private int _Max_code;


    #region Constructors and Destructors

    public HuffmanTree(int l)
    {
        _Max_code = l;
        int n;

        int max_code = _Max_code;
        // Depth is nonzero only for sizes 258 to 511; size 300, for example, gives the bit length
        // of 43.
        int depth = max_code > 257 && max_code < 512 ? GetBitLength(max_code - 257) : 0;
        int heap_max = max_code * 2;
        Leaves = new short[l];

        this.Nodes = new HuffmanNode[heap_max];
        for (n = 0; n < heap_max; n++)
            this.Nodes[n] = new HuffmanNode();

        for (n = 2; n < heap_max; n++)
        {
            this.Nodes[n].Parent = (short) (n / 2);
            this.Nodes[n].Weight = 1;
        }

        for (n = 1; n < max_code; n++)
        {
            this.Nodes[n].Left = (short) (2*n);
            this.Nodes[n].Right = (short) (2*n + 1);
        }

        for (n = 0; n < max_code; n++)
        {
            this.Nodes[n].Symbol = -1;
            this.Nodes[max_code + n].Symbol = (short) n;
            this.Nodes[max_code + n].Left = -1;
            this.Nodes[max_code + n].Right = -1;


            Leaves[n] = (short) (max_code + n);
        }


        this.ComputeWeight(1);

        if (depth != 0)
        {
            this.IncrementWeight(Leaves[256]);
            this.IncrementWeight(Leaves[257]);

            for (n = 0; n < 12; n++)
            {
                this.IncrementWeight(Leaves[max_code - 3]);
            }

            for (n = 0; n < 6; n++)
            {
                this.IncrementWeight(Leaves[max_code - 2]);
            }
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                for (n = 0; n < max_code; n++)
                {
                    this.IncrementWeight(Leaves[n]);
                }
            }
        }
    }

    #endregion


    public static int GetBitLength(int x)
    {
        int b;
        for (b = 32; b > 1; b--)
        {
            if ((x & (1 << b - 1)) != 0)
            {
                break;
            }
        }

        return b;
    }

    public void IncrementWeight(int n)
    {
        while (n != 1)
        {
            int m = this.Nodes[n].Weight;
            int k = n - 1;
            if (this.Nodes[k].Weight == m)
            {
                do
                {
                    k--;
                } while (this.Nodes[k].Weight == m);
                k++;

                if (k > 1)
                {
                    this.Exchange(n, k);
                    n = k;
                }
            }

            m++;
            this.Nodes[n].Weight = m;

            n = this.Nodes[n].Parent;
        }

        this.Nodes[n].Weight++;
    }

    private int ComputeWeight(int n)
    {
        if (Nodes[n].Symbol < 0)
        {
            Nodes[n].Weight = ComputeWeight(Nodes[n].Left) + ComputeWeight(Nodes[n].Right);
        }

        return Nodes[n].Weight;
    }

    private void Exchange(int i, int j)
    {
        short ndadi = Nodes[i].Parent;
        short ndadj = Nodes[j].Parent;

        HuffmanNode swap = Nodes[i];
        Nodes[i] = Nodes[j];
        Nodes[j] = swap;

        Nodes[i].Parent = ndadi;
        Nodes[j].Parent = ndadj;

        int index = Nodes[i].Symbol;
        if (index < 0)
        {
            Nodes[Nodes[i].Left].Parent = (short) i;
            Nodes[Nodes[i].Right].Parent = (short) i;
        }
        else
        {
            Leaves[index] = (short) i;
        }

        index = Nodes[j].Symbol;
        if (index < 0)
        {
            Nodes[Nodes[j].Left].Parent = (short) j;
            Nodes[Nodes[j].Right].Parent = (short) j;
        }
        else
        {
            Leaves[index] = (short) j;
        }
    }

    public struct HuffmanNode
    {
        public short Parent;

        public short Left;
        public short Right;
        public short Symbol;
        public int Weight;
    };
}
