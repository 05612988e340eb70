/*
 * Builds the dynamic Huffman codes of a deflate-style compressor. BuildTree joins the two
 * lowest-frequency nodes again and again through a heap held in DeflateState. GenerateBitLengths
 * turns the resulting parent links into code lengths, capped at StaticTree.Length. GenerateCodes
 * then gives canonical codes per length, stored bit-reversed by ReverseBits. DynamicTree holds two
 * shorts per node: first a frequency, later replaced by the code, then a parent index, later
 * replaced by the length.
 */
using System;

internal sealed class HuffmanTree
{
    /// <summary>
    /// Distances below 256 index the table directly; larger ones use entries from 256 onward,
    /// indexed by arp.ltp(a, 7).
    /// </summary>
    internal static int GetDistanceCode(int a)
    {
        if (a < 256)
        {
            return DistanceCodes[a];
        }

        return DistanceCodes[256 + arp.ltp(a, 7)];
    }

    internal void GenerateBitLengths(DeflateState a)
    {
        short[] tree = this.DynamicTree;
        int overflow = 0;
        int h;

        for (int i = 0; i <= DeflateConstants.MaxCodeLength; i++)
        {
            a.hmb[i] = 0;
        } 

        // The root, stored at hme, gets length 0, so that each child's length is its parent's
        // length plus one.
        tree[(a.hmc[a.hme]) * 2 + 1] = 0; 

        // Entries above hme are stored in merge order from the root outward, so a parent's length
        // is always set before its children's lengths.
        for (h = a.hme + 1; h < HeapSize; h++)
        {
            int n = a.hmc[h];
            int bits = tree[(tree[n * 2 + 1]) * 2 + 1] + 1;

            if (bits > this.StaticTree.Length)
            {
                bits = this.StaticTree.Length;
                overflow++;
            }

            tree[n * 2 + 1] = (short)bits;

            // Internal nodes stop here; only leaves count toward the per-length totals and the
            // size sums hmk and hml.
            if (n > this.MaxCode)
            {
                continue; 
            }
            
            a.hmb[bits]++; 

            int xbits = 0;

            if (n >= this.StaticTree.Count)
            {
                xbits = this.StaticTree.Indices[n - this.StaticTree.Count];
            }

            int f = tree[n * 2];
            a.hmk += f * (bits + xbits);

            if (this.StaticTree.Values != null)
            {
                a.hml += f * (this.StaticTree.Values[n * 2 + 1] + xbits);
            }
        }

        if (overflow == 0)
        {
            return; 
        }

        // Each pass takes one leaf from the deepest non-maximum length that still has one and
        // moves it down a level, paired with an overflowing node. It also removes one count from
        // the maximum length, which settles two overflowed nodes.
        do
        {
            int bits = this.StaticTree.Length - 1;

            while (a.hmb[bits] == 0)
            {
                bits--;
            }

            a.hmb[bits]--;
            a.hmb[bits + 1] = (short)(a.hmb[bits + 1] + 2);
            a.hmb[this.StaticTree.Length]--;

            overflow -= 2;

        } while (overflow > 0);

        // Lengths are then handed out again from the longest down, walking the heap region
        // backwards so the least frequent leaves get the longest codes; hmk is corrected for every
        // length that changes.
        for (int bits = this.StaticTree.Length; bits != 0; bits--)
        {
            int n = a.hmb[bits];

            while (n != 0)
            {
                int m = a.hmc[--h];

                if (m <= this.MaxCode)
                {
                    if (tree[m * 2 + 1] != bits)
                    {
                        a.hmk = (int)(a.hmk + ((long)bits - (long)tree[m * 2 + 1]) * (int)tree[m * 2]);
                        tree[m * 2 + 1] = (short)bits;
                    }

                    n--;
                }
            }
        }
    }    

    internal void BuildTree(DeflateState a)
    {
        int node = default(int);
        short[] tree = this.DynamicTree;

        int n = this.StaticTree.Offset;
        int k;
        int n1;

        int elem = -1;
        a.hmd = 0;
        a.hme = HeapSize;

        for (n1 = 0; n1 < n; n1++)
        {
            if (tree[n1 * 2] != 0)
            {
                a.hmc[++a.hmd] = elem = n1;
                a.hmf[n1] = 0;
            }
            else
            {
                tree[n1 * 2 + 1] = 0;
            } 
        }

        // A tree needs at least two codes, so symbols 0 and 1 are added with frequency 1, or 0
        // once elem is already above 1. hmk drops by 1 and hml drops by the static length for each
        // one added.
        while (a.hmd < 2)
        {
            int newnode = a.hmc[++a.hmd] = elem < 2 ? ++elem : 0;
            node = newnode;
            tree[node * 2] = 1; 
            a.hmf[node] = 0; 
            a.hmk--; 

            if (this.StaticTree.Values != null)
            {
                a.hml -= this.StaticTree.Values[node * 2 + 1];
            }
        }   

        this.MaxCode = elem; 
        // Calling hmv on each slot from hmd/2 down to 1 puts the initial heap in order from the
        // bottom up.
        for (n1 = a.hmd / 2; n1 >= 1; n1--)
        {
            a.hmv(tree, n1);
        } 

        // New internal nodes are numbered upward from StaticTree.Offset, after all the symbols.
        node = n;

        do 
        {
            n1 = a.hmc[1];
            a.hmc[1] = a.hmc[a.hmd--];
            a.hmv(tree, 1);
            k = a.hmc[1];

            a.hmc[--a.hme] = n1; 
            a.hmc[--a.hme] = k;

            tree[node * 2] = (short)(tree[n1 * 2] + tree[k * 2]);
            a.hmf[node] = (sbyte)(Math.Max((byte)a.hmf[n1], (byte)a.hmf[k]) + 1);

            tree[n1 * 2 + 1] = tree[k * 2 + 1] = (short)node;

            a.hmc[1] = node++;
            a.hmv(tree, 1);

        } while (a.hmd >= 2);

        a.hmc[--a.hme] = a.hmc[1];

        this.GenerateBitLengths(a);
        GenerateCodes(tree, elem, a.hmb);
    }   

    internal static void GenerateCodes(short[] a, int b, short[] c)
    {
        int bits, n;

        short[] next = new short[DeflateConstants.MaxCodeLength + 1];
        short i = 0;

        for (bits = 1; bits <= DeflateConstants.MaxCodeLength; bits++)
        {
            // Because + binds tighter than <<, each start is the previous start plus the count at
            // the previous length, shifted left. With no length-0 codes and counts 1, 1 and 2 at
            // lengths 1 to 3, the starts are 0, 2 and 6, giving codes 0, 10, 110 and 111.
            next[bits] = i = (short)(i + c[bits - 1] << 1);
        }

        for (n = 0; n <= b; n++)
        {
            int bit = a[n * 2 + 1];

            if (bit != 0)
            {
                a[n * 2] = (short)ReverseBits((next[bit]++), bit);
            }
        }
    }
    
    /// <summary>
    /// Reverses the lowest count bits of code: 6 (110) with count 3 becomes 3 (011). The loop runs
    /// at least once, so count should be 1 or more.
    /// </summary>
    internal static int ReverseBits(int code, int count)
    {
        int l = 0;
        int k;

        do
        {
            l |= code & 1;
            code >>= 1;
            l <<= 1;
            k = count - 1;
            count = k;

        } while (k > 0);

        return l >> 1;
    }    
    
    internal short[] DynamicTree; 
    /// <summary>
    /// The highest symbol with a nonzero frequency, or the last filler symbol added; nodes above it
    /// are skipped when lengths are counted.
    /// </summary>
    internal int MaxCode;
    internal ReferenceTable StaticTree;

    private static readonly int HeapSize;
    internal static readonly int[] ExtraLengthBits;
    internal static readonly int[] ExtraDistanceBits;
    internal static readonly int[] ExtraBitLengthBits;
    internal static readonly sbyte[] BitLengthOrder;
    private static readonly sbyte[] DistanceCodes;
    internal static readonly sbyte[] LengthCodes;
    internal static readonly int[] BaseLength;
    internal static readonly int[] BaseDistance;
}
