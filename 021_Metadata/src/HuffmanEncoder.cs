using System;

internal sealed class HuffmanEncoder
{
  private static readonly int heapSize;
  internal static readonly int[] baseCodes;
  internal static readonly int[] limitCodes;
  internal static readonly int[] permutedSymbols;
  internal static readonly sbyte[] fastLookupBits;
  private static readonly sbyte[] distanceCodes;
  internal static readonly sbyte[] decodeLengths;
  internal static readonly int[] rangeStarts;
  internal static readonly int[] rangeLimits;
  internal short[] nodeData;
  internal int nodeLimit;
  internal TableDescriptor tableInfo;

  /// <summary>
  /// Distances below 256 index the table directly. Larger ones use entry 256 plus distance shifted
  /// right by 7, so 1000 maps to entry 263.
  /// </summary>
  internal static int LookupSymbol(int distance) => distance < 256 ? (int) HuffmanEncoder.distanceCodes[distance] : (int) HuffmanEncoder.distanceCodes[256 + ByteUtilities.UnsignedShiftRight(distance, 7)];

  /// <summary>
  /// Gives each node its parent's length plus one, clamps it at the table maximum, then fixes the
  /// counts so the lengths still form a valid prefix code.
  /// </summary>
  internal void AssignCodeLengths(HuffmanState state)
  {
    short[] tree = this.nodeData;
    short[] staticTree = this.tableInfo.hox;
    int[] extraBits = this.tableInfo.hoy;
    int extraBase = this.tableInfo.hoz;
    int maxLength = this.tableInfo.hpb;
    int overflow = 0;
    for (int bits = 0; bits <= CompressionConstants.MaxBits; ++bits)
      state.hlh[bits] = (short) 0;
    // The root gets length 0, so its children get 1.
    tree[state.hli[state.hlk] * 2 + 1] = (short) 0;
    int heapIndex;
    for (heapIndex = state.hlk + 1; heapIndex < HuffmanEncoder.heapSize; ++heapIndex)
    {
      int node = state.hli[heapIndex];
      // The heap tail runs root-first, so a parent's length is set before any child reads it.
      int bits = tree[tree[node * 2 + 1] * 2 + 1] + 1;
      if (bits > maxLength)
      {
        bits = maxLength;
        ++overflow;
      }
      tree[node * 2 + 1] = (short) bits;
      // Only leaves count. hlq sums frequency times (length plus extra bits), and hlr does the
      // same with static lengths.
      if (node <= this.nodeLimit)
      {
        state.hlh[bits]++;
        int extra = 0;
        if (node >= extraBase)
          extra = extraBits[node - extraBase];
        short frequency = tree[node * 2];
        state.hlq += frequency * (bits + extra);
        if (staticTree != null)
          state.hlr += frequency * (staticTree[node * 2 + 1] + extra);
      }
    }
    if (overflow == 0)
      return;
    // Each pass splits one leaf from the deepest length below the maximum into two at the next
    // length and removes one from the maximum, absorbing two overflowed leaves.
    do
    {
      int bits = maxLength - 1;
      while (state.hlh[bits] == 0)
        --bits;
      state.hlh[bits]--;
      state.hlh[bits + 1] = (short) (state.hlh[bits + 1] + 2);
      state.hlh[maxLength]--;
      overflow -= 2;
    }
    while (overflow > 0);
    // Hands the repaired counts back to the leaves in heap order and adjusts hlq by the change in
    // bits times frequency.
    for (int bits = maxLength; bits != 0; --bits)
    {
      int count = state.hlh[bits];
      while (count != 0)
      {
        int node = state.hli[--heapIndex];
        if (node <= this.nodeLimit)
        {
          if (tree[node * 2 + 1] != bits)
          {
            state.hlq = (int) (state.hlq + ((long) bits - (long) tree[node * 2 + 1]) * tree[node * 2]);
            tree[node * 2 + 1] = (short) bits;
          }
          --count;
        }
      }
    }
  }

  internal void BuildHuffmanTree(HuffmanState state)
  {
    short[] tree = this.nodeData;
    short[] staticTree = this.tableInfo.hox;
    int elements = this.tableInfo.hpa;
    int maxCode = -1;
    state.hlj = 0;
    state.hlk = HuffmanEncoder.heapSize;
    for (int node = 0; node < elements; ++node)
    {
      if (tree[node * 2] != 0)
      {
        state.hli[++state.hlj] = maxCode = node;
        state.hll[node] = (sbyte) 0;
      }
      else
        tree[node * 2 + 1] = (short) 0;
    }
    // A code needs at least two symbols. Missing ones are added with frequency 1, preferring
    // indices 0 and 1, and their cost is taken off the totals.
    while (state.hlj < 2)
    {
      int node = state.hli[++state.hlj] = maxCode < 2 ? ++maxCode : 0;
      tree[node * 2] = (short) 1;
      state.hll[node] = (sbyte) 0;
      --state.hlq;
      if (staticTree != null)
        state.hlr -= staticTree[node * 2 + 1];
    }
    this.nodeLimit = maxCode;
    for (int index = state.hlj / 2; index >= 1; --index)
      state.hly(tree, index);
    int nextNode = elements;
    do
    {
      int first = state.hli[1];
      state.hli[1] = state.hli[state.hlj--];
      state.hly(tree, 1);
      int second = state.hli[1];
      // Removed nodes fill the heap tail downward from hlk, which gives AssignCodeLengths its
      // root-first order.
      state.hli[--state.hlk] = first;
      state.hli[--state.hlk] = second;
      tree[nextNode * 2] = (short) (tree[first * 2] + tree[second * 2]);
      state.hll[nextNode] = (sbyte) (Math.Max(state.hll[first], state.hll[second]) + 1);
      tree[first * 2 + 1] = tree[second * 2 + 1] = (short) nextNode;
      state.hli[1] = nextNode++;
      state.hly(tree, 1);
    }
    while (state.hlj >= 2);
    state.hli[--state.hlk] = state.hli[1];
    this.AssignCodeLengths(state);
    HuffmanEncoder.AssignCanonicalCodes(tree, maxCode, state.hlh);
  }

  /// <summary>
  /// Each length starts at (previous start plus the previous length's count) shifted left. With
  /// counts 1, 1, 2 at lengths 1 to 3, the starts are 0, 2 (10) and 6 (110).
  /// </summary>
  internal static void AssignCanonicalCodes(short[] tree, int maxCode, short[] lengthCounts)
  {
    short[] nextCodes = new short[CompressionConstants.MaxBits + 1];
    short code = 0;
    for (int bits = 1; bits <= CompressionConstants.MaxBits; ++bits)
      nextCodes[bits] = code = (short) ((int) code + (int) lengthCounts[bits - 1] << 1);
    for (int index = 0; index <= maxCode; ++index)
    {
      int length = (int) tree[index * 2 + 1];
      if (length != 0)
        tree[index * 2] = (short) HuffmanEncoder.ReverseBits((int) nextCodes[length]++, length);
    }
  }

  /// <summary>
  /// Reverses the low length bits, so 6 (110) with length 3 gives 3 (011). The loop always runs at
  /// least once.
  /// </summary>
  internal static int ReverseBits(int code, int length)
  {
    int result = 0;
    int remaining;
    do
    {
      result |= code & 1;
      code >>= 1;
      result <<= 1;
      remaining = length - 1;
      length = remaining;
    }
    while (remaining > 0);
    return result >> 1;
  }
}
