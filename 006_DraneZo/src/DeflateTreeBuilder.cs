using System;

/// <summary>
/// DynamicTree keeps two shorts per node. Slot n*2 holds the frequency, later replaced by the code.
/// Slot n*2+1 holds the parent index, later replaced by the bit length.
/// </summary>
internal sealed class DeflateTreeBuilder
{
    internal static int[] ExtraLengthBits;

    internal static int[] ExtraDistanceBits;

    internal static int[] ExtraBitLengthBits;

    internal static byte[] LengthCodes;

    internal static byte[] DistanceCodes;

    internal static byte[] BitLengthCodes;

    internal static int[] BaseLengths;

    internal static int[] BaseDistances;

    internal short[] DynamicTree;
    internal int MaxCode;


    internal CodeTable3 StaticTree;

    /// <summary>
    /// Below 256 the table is indexed directly. Larger distances use 256 plus dist &gt;&gt; 7, so
    /// dist 1000 reads entry 263.
    /// </summary>
    internal static int LookupDistanceCode(int dist)
    {
        if (dist < 256)
            return DistanceCodes[dist];

        return DistanceCodes[256 + (dist >> 7)];
    }

    /// <summary>
    /// Computes the optimal bit lengths for a tree and updates the total bit
    /// length for the current block.
    /// </summary>
    internal void ComputeBitLengths(DeflateEngine engine)
    {
        int mlen;
        int n;
        short[] tree = DynamicTree;
        int overflow = 0; // number of elements with bit length too large 
        // Code lengths run up to 15, so the per-length counts need slots 0 to 15.
        for (int bits = 0; bits <= 15; bits++)
            engine.dybx[bits] = 0;

        // In a first pass, compute the optimal bit lengths (which may
        // overflow in the case of the bit length tree).
        tree[engine.dyby[engine.dyca] * 2 + 1] = 0; // root of the heap 

        int h;
        // 573 is the heap size. BuildTree leaves the root at dyca with descendants after it, so
        // every parent's length is set before its children read it.
        for (h = engine.dyca + 1; h < 573; h++)
        {
            n = engine.dyby[h];
            // A node is one bit deeper than its parent. The parent's slot is read before this
            // node's slot is overwritten.
            int bits = tree[tree[n * 2 + 1] * 2 + 1] + 1;
            // Lengths over the limit are capped and counted. The loop below repairs the per-length
            // counts.
            if (bits > StaticTree.mask)
            {
                bits = StaticTree.mask;
                overflow++;
            }
            tree[n * 2 + 1] = (short)bits;
            // We overwrite tree[n*2+1] which is no longer needed

            if (n > MaxCode)
                continue; // not a leaf node 

            engine.dybx[bits]++;
            int xbits = 0;
            if (n >= StaticTree.count)
                xbits = StaticTree.offsets[n - StaticTree.count]; // the extra bits
            int f = tree[n * 2]; // frequency
            // Adds the leaf's cost in the dynamic tree and, when static codes exist, its cost
            // under them, both including extra bits.
            engine.dycg += f * (bits + xbits);
            if (StaticTree.codes != null)
                engine.dych += f * (StaticTree.codes[n * 2 + 1] + xbits);
        }

        if (overflow == 0)
            return;

        // Find the first bit length which could increase:
        do
        {
            // Each pass lengthens one shorter leaf to make room for two at the next length, which
            // absorbs two overflowed leaves.
            mlen = StaticTree.mask - 1;
            while (engine.dybx[mlen] == 0)
                mlen--;
            engine.dybx[mlen]--; // move one leaf down the tree 
            engine.dybx[mlen + 1] += 2; // move one overflow item as its brother 
            engine.dybx[StaticTree.mask]--;
            // The brother of the overflow item also moves one step up,
            // but this does not affect bl_count[max_bits] 
            overflow -= 2;
        } while (overflow > 0);

        // Now recompute all bit lengths, scanning in increasing frequency.
        // h is still at the end of the heap.
        for (int bits = StaticTree.mask; bits != 0; bits--)
        {
            // Leaves are taken from the end of the sorted area, where the least frequent sit, so
            // they receive the longest lengths. The cost is adjusted by the length change times
            // the frequency.
            n = engine.dybx[bits];
            while (n != 0)
            {
                int m = engine.dyby[--h];
                if (m > MaxCode)
                    continue;
                if (tree[m * 2 + 1] != bits)
                {
                    engine.dycg += (int)(((long)bits - (long)tree[m * 2 + 1]) *
                                     tree[m * 2]);
                    tree[m * 2 + 1] = (short)bits;
                }
                n--;
            }
        }
    }

    /// <summary>
    /// Construct one Huffman tree and assigns the code bit strings and lengths.
    /// Update the total bit length for the current block.
    /// IN assertion: the field freq is set for all tree elements.
    /// OUT assertions: the fields len and code are set to the optimal bit length
    /// and corresponding code.
    /// The length opt_len is updated; static_len is also updated if stree is
    /// not null.
    /// </summary>
    internal void BuildTree(DeflateEngine engine)
    {
        short[] tree = DynamicTree;
        // StaticTree.shift gives the element count here.
        int elems = StaticTree.shift;
        // number of elements in the tree
        int mmax = -1; // max code (-1 means no character is encoded)

        engine.dybz = 0;
        engine.dyca = 573;

        int n;
        // first scan to check that there are no frequency zeros
        for (n = 0; n < elems; n++)
        {
            // The heap is 1-based and slot 0 is unused. Zero-frequency symbols get length 0 and
            // stay out of the heap.
            if (tree[n * 2] != 0)
            {
                engine.dyby[++engine.dybz] = mmax = n; // Here tree[n].dl = freq[n]
                engine.dycb[n] = 0;
            }
            else
                tree[n * 2 + 1] = 0;
        }

        // The pkzip format requires that at least one distance code exists, and that at
        // least one bit should be sent even if there is only one possible code. So to
        // avoid special checks later on we force at least two codes of non zero frequency.

        int node;
        while (engine.dybz < 2)
        {
            // For example, if only symbol 5 occurs, symbol 0 is added. If only symbol 0 occurs,
            // symbol 1 is added. If nothing occurs, both 0 and 1 are added.
            node = engine.dyby[++engine.dybz] = (mmax < 2 ? ++mmax : 0);
            tree[node * 2] = (short)1;
            engine.dycb[node] = 0;
            engine.dycg--;
            // node is 0 or 1 so it does not have extra bits
            if (StaticTree.codes != null)
                engine.dych -= StaticTree.codes[node * 2 + 1];
        }
        MaxCode = mmax; // largest code with non zero frequency

        // The elements engine.dyby[engine.dybz / 2 + 1 .. engine.dybz] are leaves of
        // the tree.
        for (n = engine.dybz / 2; n >= 1; n--)
            engine.dycp(tree, n);

        // Construct the Huffman tree by repeatedly combining the least two
        // frequent nodes.
        node = elems; // next internal node of the tree
        // Each pass removes the two least frequent nodes, parks them in the sorted area at the top
        // of the heap array, and inserts their parent.
        do
        {
            // n = node of least frequency
            n = engine.dyby[1];
            engine.dyby[1] = engine.dyby[engine.dybz--];
            engine.dycp(tree, 1);

            int m = engine.dyby[1]; // m = node of next least frequency
            // keep the nodes sorted by frequency
            engine.dyby[--engine.dyca] = n;
            engine.dyby[--engine.dyca] = m;

            // Create a new node father of n and m
            tree[node * 2] = (short)(tree[n * 2] + tree[m * 2]);
            // dycb holds node depth, which is one more than the deeper child.
            engine.dycb[node] = (byte)(Math.Max(engine.dycb[n], engine.dycb[m]) + 1);
            tree[n * 2 + 1] = tree[m * 2 + 1] = (short)node;
            // and insert the new node in the heap
            engine.dyby[1] = node++;
            engine.dycp(tree, 1);
        } while (engine.dybz >= 2);

        // The last node is the root. It goes first in the sorted area, which is where
        // ComputeBitLengths starts.
        engine.dyby[--engine.dyca] = engine.dyby[1];

        // At this point, the fields freq and dad are set. We can now
        // generate the bit lengths.
        ComputeBitLengths(engine);

        // The field len is now set, we can generate the bit codes
        GenerateCodes(tree, mmax, engine.dybx);
    }
    /// <summary>
    /// Generate the codes for a given tree and bit counts (which need not be optimal).
    /// IN assertion: the array bl_count contains the bit length statistics for
    /// the given tree and the field len is set for all tree elements.
    /// OUT assertion: the field code is set for all tree elements of non
    /// zero code length.
    /// </summary>
    internal static void GenerateCodes(short[] tree, int maxCode, short[] blCount)
    {
        int i;
        int len;
        // Canonical codes: with one 1-bit and two 2-bit leaves, the starting codes are
        // nextCode[1]=0, nextCode[2]=2 and nextCode[3]=8. The leaves then get 0, 10 and 11.
        // blCount[0] must be 0.
        short[] nextCode = new short[16];
        // next code value for each bit length
        short code = 0;
        // running code value 

        // The distribution counts are first used to
        // generate the starting code values for each bit length.
        // code values assigned in increasing numeric order.
        // Bit length of zero implies no code.

        for (i = 1; i <= 15; i++)
            nextCode[i] = code = (short)((code + blCount[i - 1]) << 1);

        // Codes are stored bit-reversed because the deflate bit stream carries Huffman codes most
        // significant bit first into an LSB-first writer.
        for (i = 0; i <= maxCode; i++)
        {
            len = tree[i * 2 + 1];
            if (len == 0)
                continue;

            // Now reverse the bits
            tree[i * 2] = (short)(ReverseBits(nextCode[len]++, len));
        }
    }

    /// <summary>
    /// Reverse the first len bits of a code, using straightforward code
    /// (a faster method would use a table)
    /// IN assertion: 1 <= len <= 15
    /// </summary>
    internal static int ReverseBits(int code, int len)
    {
        // For example, code 110 with len 3 gives 011. The extra shift in the last pass is undone
        // by >> 1. A len of 0 still runs once.
        int c = 0;
        do
        {
            c |= code & 1;
            code >>= 1;
            c <<= 1;
        } while (--len > 0);
        return c >> 1;
    }
}
