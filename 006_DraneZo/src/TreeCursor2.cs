internal sealed class TreeCursor2
{
    public TreeCursor2( BitWriter bitWriter, int maxCodeLength)
    {
        this.bitWriter = bitWriter;
        this.tree = new HuffmanTree( maxCodeLength );
    }
    private BitWriter bitWriter;
    private HuffmanTree tree;

    /// <summary>
    /// Counts edges from the leaf up to root node 1; the depth is returned shifted into the upper
    /// 16 bits.
    /// </summary>
    public int GetDepth( int ch )
    {
        int code = this.tree.leaves[ ch ];
        int codeLength = 0;
        do
        {
            codeLength++;
            code = this.tree.nodes[ code ].parent;
        } while (code != 1);

        return codeLength << 16;
    }

    public void UnwindPath( int ch )
    {
        var code = this.tree.leaves[ ch ];
        var leaf = code;
        // Paths longer than 50 edges would overrun this buffer.
        var bits = new bool[ 50 ];
        int depth = 0;
        // follow the tree up; a bit is true when the node is its parent's right child
        do
        {
            var index = this.tree.nodes[ code ].parent;
            // A bit is true when the node is its parent's right child.
            bits[ depth++ ] = this.tree.nodes[ index ].right == code;
            code = index;
        } while( code != 1 );
        // now we write the individual bits, root first
        do
        {
            // Bits were gathered leaf-first, so reading backwards writes them root-first.
            bitWriter.WriteBit( bits[ --depth ] );
        }
        while (depth > 0);
        // now update the tree with the frequency used
        this.tree.UpdateWeight( leaf );
    }
}
