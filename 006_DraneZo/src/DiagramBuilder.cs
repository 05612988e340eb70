/*
 * Builds a binary decoding tree for a canonical prefix code from per-symbol code lengths and
 * compacts it into lookup tables. BuildFromCounts gives each symbol the next code of its length
 * and stores it under a packed code/length key. BuildSubtree walks codes one bit at a time to turn
 * that map into pairs and leaves. Rebuild then replaces full levels with 2^depth-entry table nodes
 * filled by FillTable, and GetFlags and Invoke expose the same methods by integer id.
 */
using System;

internal sealed class DiagramBuilder : DynamicMemberBase
{
    public DiagramBuilder()
    {
        InitializeState(this);
    }

    protected static void InitializeState(DiagramBuilder builder)
    {
    }

    /// <summary>
    /// Counts pair levels on the shortest path to a leaf: a leaf is 0 and a pair adds 1 to its
    /// smaller child, so a pair holding a leaf on either side gives 1.
    /// </summary>
    public int GetMinDepth(Node8 node)
    {
        switch (node.Identity)
        {
            case 0:
                return 0;
            case 1:
                RayPair pair = node as RayPair;
                int left = GetMinDepth(pair.First);
                int right = GetMinDepth(pair.Second);
                return 1 + (left < right ? left : right);
            case 2:
                throw (Exception)WrappedException.Unwrap(StringDecoder2.GetString(1579334269));
        }
        return 0;
    }

    /// <summary>
    /// Leaves come back unchanged. A node whose shortest branch is one level keeps its pair shape
    /// with rebuilt children, and deeper nodes become one table node covering that many levels.
    /// </summary>
    public Node8 Rebuild(Node8 node)
    {
        int depth = GetMinDepth(node);
        if (depth == 0)
        {
            return node;
        }
        if (depth == 1)
        {
            if (node.Identity == 1)
            {
                RayPair pair = node as RayPair;
                return Node8.CreateComposite(Rebuild(pair.First), Rebuild(pair.Second));
            }
            throw (Exception)WrappedException.Unwrap(StringDecoder2.GetString(1579334269));
        }
        // Depth 3 gives 8 slots, one per 3-bit path; the -1 leaves are placeholders for FillTable.
        int size = 1 << depth;
        DynamicArray<object> table = new DynamicArray<object>();
        for (int i = 0; i < size; i++)
        {
            table.Add(Node8.CreateLeaf(-1));
        }
        FillTable(table, 0, 0, depth, node);
        return Node8.CreateWithHandler(depth, table);
    }

    /// <summary>
    /// The branch taken at level bit sets that bit of index, so the first branch is the lowest bit:
    /// over two levels, First then Second lands at index 2 and Second then First at index 1. The
    /// node reached after remaining levels is rebuilt into that slot.
    /// </summary>
    public void FillTable(DynamicArray<object> table, int index, int bit, int remaining, Node8 node)
    {
        if (node.Identity == 1)
        {
            RayPair pair = node as RayPair;
            if (remaining > 0)
            {
                FillTable(table, index, bit + 1, remaining - 1, pair.First);
                FillTable(table, index | 1 << bit, bit + 1, remaining - 1, pair.Second);
                return;
            }
            table[index] = Rebuild(node);
            return;
        }
        table[index] = Rebuild(node);
    }

    public Node8 BuildSubtree(IntKeyTable<int> codes, int maxLength, int code, int length)
    {
        // Throws when a path runs past maxLength bits without reaching a stored code.
        if (length > maxLength)
        {
            throw (Exception)WrappedException.Unwrap(StringDecoder2.GetString(1579334256));
        }
        // The low 5 bits hold the length, as in BuildFromCounts: code 2 (binary 10) at length 2 is
        // key 66.
        int key = code << 5 | length;
        if (codes.ContainsKey(key))
        {
            return Node8.CreateLeaf(codes.__nb628b753315a74a64dabc464(key).dhul);
        }
        code <<= 1;
        length++;
        return Node8.CreateComposite(BuildSubtree(codes, maxLength, code, length), BuildSubtree(codes, maxLength, code | 1, length));
    }

    public Node8 BuildFromCounts(DynamicArray<int> lengths, int offset, int count, int maxBits)
    {
        // A single symbol reads no lengths; both branches decode to symbol 0.
        if (count == 1)
        {
            return Node8.CreateComposite(Node8.CreateLeaf(0), Node8.CreateLeaf(0));
        }
        DynamicArray<int> lengthCounts = new DynamicArray<int>();
        DynamicArray<int> nextCodes = new DynamicArray<int>();
        if (maxBits > 32)
        {
            throw (Exception)WrappedException.Unwrap(StringDecoder2.GetString(1579334256));
        }
        for (int i = 0; i < maxBits; i++)
        {
            lengthCounts.Add(0);
            nextCodes.Add(0);
        }
        for (int i = 0; i < count; i++)
        {
            int length = lengths[i + offset];
            if (length >= maxBits)
            {
                throw (Exception)WrappedException.Unwrap(StringDecoder2.GetString(1579334256));
            }
            lengthCounts[length]++;
        }
        // Finds the first code of each length, stored at index length-1. With one length-1 and two
        // length-2 symbols, length 1 starts at 0 and length 2 at (0+1)<<1 = 2, giving codes 0, 10
        // and 11.
        int code = 0;
        for (int bits = 1; bits < maxBits - 1; bits++)
        {
            code = (code + lengthCounts[bits]) << 1;
            nextCodes[bits] = code;
        }
        IntKeyTable<int> codes = new IntKeyTable<int>();
        for (int symbol = 0; symbol < count; symbol++)
        {
            int length = lengths[symbol + offset];
            // Zero-length symbols get no code; the others take the next code of their length in
            // symbol order.
            if (length != 0)
            {
                int symbolCode = nextCodes[length - 1];
                nextCodes[length - 1] = symbolCode + 1;
                codes.Insert(symbolCode << 5 | length, symbol);
            }
        }
        return Rebuild(Node8.CreateComposite(BuildSubtree(codes, maxBits, 0, 1), BuildSubtree(codes, maxBits, 1, 1)));
    }

    public override object GetFlags(string name, int id, bool option1, bool option2, bool option3)
    {
        switch (id)
        {
            case 567946016:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579372393), 567946016);
            case 740165228:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579371250), 740165228);
            case 851061127:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579372800), 851061127);
            case 1110774469:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579374943), 1110774469);
            case 1213610478:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579375592), 1213610478);
        }
        return base.GetFlags(name, id, option1, option2, option3);
    }

    /// <summary>
    /// Unpacks args for the method named by id, converting integers with StringOps.ahgp. FillTable
    /// returns null, and other ids go to the base class.
    /// </summary>
    public override object Invoke(string name, int id, object[] args)
    {
        switch (id)
        {
            case 567946016:
                return Rebuild((Node8)args[0]);
            case 740165228:
                return BuildSubtree((IntKeyTable<int>)IntKeyTable<object>.ResolveValue<int>((ICollectionAdapter)args[0]), StringOps.ahgp(args[1]), StringOps.ahgp(args[2]), StringOps.ahgp(args[3]));
            case 851061127:
                FillTable((DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)args[0]), StringOps.ahgp(args[1]), StringOps.ahgp(args[2]), StringOps.ahgp(args[3]), (Node8)args[4]);
                return null;
            case 1110774469:
                return GetMinDepth((Node8)args[0]);
            case 1213610478:
                return BuildFromCounts((DynamicArray<int>)DynamicArray<object>.ResolveObject<int>((IDynamicObject)args[0]), StringOps.ahgp(args[1]), StringOps.ahgp(args[2]), StringOps.ahgp(args[3]));
        }
        return base.Invoke(name, id, args);
    }
}
