/// <summary>
/// Builds one Huffman tree for the Deflate compressed format. BuildTree reads symbol frequencies
/// from DynamicTree, where even slots hold a frequency and odd slots a length or parent, pushes the
/// used symbols onto the DeflateState heap, padding to at least two, and repeatedly merges the two
/// least frequent nodes. GenBitLen turns the finished heap into code lengths capped at the
/// descriptor's maxLength, rebalancing when lengths overflow, and adds to optLength and
/// staticLength. GenCodes then assigns canonical codes from blCount and bit-reverses them, because
/// Deflate writes bits least significant first. DistanceCode maps a match distance to its code
/// through distCodes.
/// </summary>
internal sealed class HuffmanEncoder2
{
    internal static readonly int[] ExtraLengthBits;
    internal static readonly int[] ExtraDistanceBits;
    internal static readonly int[] ExtraBlBits;
    internal static readonly sbyte[] BlOrder;
    private static readonly sbyte[] distCodes;
    internal static readonly sbyte[] LengthCode;
    internal static readonly int[] BaseLength;
    internal static readonly int[] BaseDistance;
    internal short[] DynamicTree;
    internal int MaxCode;
    internal CodeTable5 StaticTree;

    internal static int DistanceCode(int distance)
    {
        if (distance < 256)
        {
            return distCodes[distance];
        }
        return distCodes[256 + ByteHelpers.UnsignedShiftRight(distance, 7)];
    }

    internal void GenBitLen(DeflateState s)
    {
        short[] tree = DynamicTree;
        short[] staticTree = StaticTree.codes;
        int[] extraBits = StaticTree.values;
        int extraBase = StaticTree.bitCount;
        int maxLength = StaticTree.maxLength;
        int overflow = 0;
        int bits;
        int heapIndex;
        for (bits = 0; bits <= 15; bits++)
        {
            s.blCount[bits] = 0;
        }
        tree[s.heap[s.heapMax] * 2 + 1] = 0;
        for (heapIndex = s.heapMax + 1; heapIndex < 573; heapIndex++)
        {
            int n = s.heap[heapIndex];
            bits = tree[tree[n * 2 + 1] * 2 + 1] + 1;
            if (bits > maxLength)
            {
                bits = maxLength;
                overflow++;
            }
            tree[n * 2 + 1] = (short)bits;
            if (n > MaxCode)
            {
                continue;
            }
            s.blCount[bits]++;
            int xbits = 0;
            if (n >= extraBase)
            {
                xbits = extraBits[n - extraBase];
            }
            short frequency = tree[n * 2];
            s.optLength += frequency * (bits + xbits);
            if (staticTree != null)
            {
                s.staticLength += frequency * (staticTree[n * 2 + 1] + xbits);
            }
        }
        if (overflow == 0)
        {
            return;
        }
        do
        {
            bits = maxLength - 1;
            while (s.blCount[bits] == 0)
            {
                bits--;
            }
            s.blCount[bits]--;
            s.blCount[bits + 1] = (short)(s.blCount[bits + 1] + 2);
            s.blCount[maxLength]--;
            overflow -= 2;
        }
        while (overflow > 0);
        for (bits = maxLength; bits != 0; bits--)
        {
            int n = s.blCount[bits];
            while (n != 0)
            {
                int m = s.heap[--heapIndex];
                if (m > MaxCode)
                {
                    continue;
                }
                if (tree[m * 2 + 1] != bits)
                {
                    s.optLength = (int)(s.optLength + ((long)bits - (long)tree[m * 2 + 1]) * tree[m * 2]);
                    tree[m * 2 + 1] = (short)bits;
                }
                n--;
            }
        }
    }

    internal void BuildTree(DeflateState s)
    {
        short[] tree = DynamicTree;
        short[] staticTree = StaticTree.codes;
        int elements = StaticTree.maxCode;
        int n;
        int m;
        int node;
        int maxCode = -1;
        s.heapLength = 0;
        s.heapMax = 573;
        for (n = 0; n < elements; n++)
        {
            if (tree[n * 2] != 0)
            {
                s.heap[++s.heapLength] = maxCode = n;
                s.depth[n] = 0;
            }
            else
            {
                tree[n * 2 + 1] = 0;
            }
        }
        while (s.heapLength < 2)
        {
            node = s.heap[++s.heapLength] = (maxCode < 2 ? ++maxCode : 0);
            tree[node * 2] = 1;
            s.depth[node] = 0;
            s.optLength--;
            if (staticTree != null)
            {
                s.staticLength -= staticTree[node * 2 + 1];
            }
        }
        MaxCode = maxCode;
        for (n = s.heapLength / 2; n >= 1; n--)
        {
            s.PqDownHeap(tree, n);
        }
        node = elements;
        do
        {
            n = s.heap[1];
            s.heap[1] = s.heap[s.heapLength--];
            s.PqDownHeap(tree, 1);
            m = s.heap[1];
            s.heap[--s.heapMax] = n;
            s.heap[--s.heapMax] = m;
            tree[node * 2] = (short)(tree[n * 2] + tree[m * 2]);
            s.depth[node] = (sbyte)(System.Math.Max((byte)s.depth[n], (byte)s.depth[m]) + 1);
            tree[n * 2 + 1] = tree[m * 2 + 1] = (short)node;
            s.heap[1] = node++;
            s.PqDownHeap(tree, 1);
        }
        while (s.heapLength >= 2);
        s.heap[--s.heapMax] = s.heap[1];
        GenBitLen(s);
        GenCodes(tree, maxCode, s.blCount);
    }

    internal static void GenCodes(short[] tree, int maxCode, short[] blCount)
    {
        var nextCode = new short[16];
        short code = 0;
        for (int bits = 1; bits <= 15; bits++)
        {
            nextCode[bits] = code = (short)((code + blCount[bits - 1]) << 1);
        }
        for (int n = 0; n <= maxCode; n++)
        {
            int length = tree[n * 2 + 1];
            if (length != 0)
            {
                tree[n * 2] = (short)BitReverse(nextCode[length]++, length);
            }
        }
    }

    internal static int BitReverse(int code, int length)
    {
        int result = 0;
        do
        {
            result |= code & 1;
            code = ByteHelpers.UnsignedShiftRight(code, 1);
            result <<= 1;
        }
        while (--length > 0);
        return ByteHelpers.UnsignedShiftRight(result, 1);
    }
}
