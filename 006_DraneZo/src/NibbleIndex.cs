/*
 * Keeps a four-level trie with sixteen-way branching for each ChangeKind, keyed by a 16-bit
 * number, with AssignmentSource leaves that hold a value for that kind. GetOrCreateEntry descends
 * one nibble per level and, when asked to, builds every level below the first missing one.
 * ReleaseEntry unlinks a leaf that is both unreferenced and empty, then prunes the ancestors this
 * leaves empty. Remove applies an operation to every PageIndex leaf and prunes whatever ends up
 * empty, and Clear drops the whole PageIndex trie.
 */
using System.Collections.Generic;

internal sealed class NibbleIndex
{
    internal NibbleIndex()
    {
        this.entries = new Dictionary<ChangeKind, INibbleSlot>();
    }

    internal INibbleNode GetRootNode()
    {
        INibbleSlot slot;
        if (this.entries.TryGetValue(ChangeKind.PageIndex, out slot))
        {
            return (INibbleNode)slot;
        }
        return null;
    }

    /// <summary>
    /// With c false this only looks up, and it returns null as soon as a level is missing. num
    /// holds the depth of the first missing level (0 root, 1 to 3 inner nodes, 4 leaf), or -1 while
    /// slots exist. parent and b2 hold the node and nibble under which the next missing slot goes.
    /// </summary>
    internal AssignmentSource GetOrCreateEntry(ChangeKind a, short b, bool c)
    {
        int num = 0;
        byte b2 = 0;
        INibbleSlot parent = null;
        INibbleSlot slot;
        this.entries.TryGetValue(a, out slot);
        if (!this.CheckSlot(slot, c, ref num))
        {
            return null;
        }
        if (num < 0)
        {
            parent = slot;
            b2 = this.HighNibble(b);
            slot = ((INibbleNode)slot).amrw(b2);
            num = 1;
            if (!this.CheckSlot(slot, c, ref num))
            {
                return null;
            }
            if (num < 0)
            {
                parent = slot;
                b2 = this.SecondNibble(b);
                slot = ((INibbleNode)slot).amrw(b2);
                num = 2;
                if (!this.CheckSlot(slot, c, ref num))
                {
                    return null;
                }
                if (num < 0)
                {
                    parent = slot;
                    b2 = this.ThirdNibble(b);
                    slot = ((INibbleNode)slot).amrw(b2);
                    num = 3;
                    if (!this.CheckSlot(slot, c, ref num))
                    {
                        return null;
                    }
                    if (num < 0)
                    {
                        parent = slot;
                        b2 = this.LowNibble(b);
                        slot = ((INibbleNode)slot).amrw(b2);
                        // At leaf level an existing leaf is returned as it is, and a missing leaf
                        // is returned as null unless creation was requested.
                        if (slot != null || !c)
                        {
                            return (AssignmentSource)slot;
                        }
                        num = 4;
                    }
                }
            }
        }
        // Each block runs for its own depth and every shallower num, so creation resumes at depth
        // num. For example, num 2 means the root and its first child exist, so two more inner
        // nodes and then the leaf are created.
        if (num <= 0)
        {
            slot = INibbleNode.amrt((byte)a, null);
            this.entries.Add(a, slot);
            parent = slot;
            b2 = this.HighNibble(b);
        }
        if (num <= 1)
        {
            slot = INibbleNode.amrt(b2, (INibbleNode)parent);
            ((INibbleNode)parent).amry(b2, slot);
            parent = slot;
            b2 = this.SecondNibble(b);
        }
        if (num <= 2)
        {
            slot = INibbleNode.amrt(b2, (INibbleNode)parent);
            ((INibbleNode)parent).amry(b2, slot);
            parent = slot;
            b2 = this.ThirdNibble(b);
        }
        if (num <= 3)
        {
            slot = INibbleNode.amrt(b2, (INibbleNode)parent);
            ((INibbleNode)parent).amry(b2, slot);
            parent = slot;
            b2 = this.LowNibble(b);
        }
        if (num <= 4)
        {
            slot = new AssignmentSource(a, b, (INibbleNode)parent, this.CreateValue(a));
            ((INibbleNode)parent).amry(b2, slot);
        }
        return (AssignmentSource)slot;
    }

    /// <summary>
    /// Builds the first value of a new leaf, and Block and every kind without its own case share
    /// BlockValue.
    /// </summary>
    private CellValue2 CreateValue(ChangeKind a)
    {
        switch (a)
        {
        case ChangeKind.MarkerStart:
        case ChangeKind.MarkerEnd:
            return new IndexedMarker(TokenKind3.Marker, 0, 1);
        case ChangeKind.EdgeStart:
        case ChangeKind.EdgeEnd:
            return new EdgeRecord(TokenKind3.Edge, Spacing2.eddg, 1);
        case ChangeKind.Block:
        default:
            return new BlockValue(TokenKind3.Block, null, 1);
        case ChangeKind.Cell:
            return new EbzCell(TokenKind3.Cell, 1, null);
        case ChangeKind.PageIndex:
            return new PageIndexMap(1);
        }
    }

    /// <summary>
    /// An existing slot sets c to -1 and passes, while a missing slot passes only when creation is
    /// allowed, leaving c at the depth just tried.
    /// </summary>
    private bool CheckSlot(INibbleSlot a, bool b, ref int c)
    {
        if (a != null)
        {
            c = -1;
            return true;
        }
        return b;
    }

    /// <summary>
    /// Lowers the leaf's count through amuj and amuk, and unlinks the leaf by its low nibble only
    /// once the count is 0 and IsEmpty holds.
    /// </summary>
    internal void ReleaseEntry(AssignmentSource a)
    {
        int num = a.amuj();
        num--;
        a.amuk(num);
        if (a.amuj() != 0)
        {
            return;
        }
        if (!this.IsEmpty(a))
        {
            return;
        }
        INibbleNode node = a.fljh();
        byte b = this.LowNibble(a.amuc());
        node.amrz(b);
        b = node.amru();
        // Climbs while nodes have no children left, unlinking each from its parent by its amru
        // value. At the root, whose parent is null, the root's amru is cast back to ChangeKind and
        // that whole trie leaves the dictionary.
        while (node.amrv() == 0)
        {
            node = node.fljh();
            if (node == null)
            {
                this.entries.Remove((ChangeKind)b);
                return;
            }
            node.amrz(b);
            b = node.amru();
        }
    }

    /// <summary>
    /// Marker values count as empty at 0 and edges while still at the eddg default. Blocks and
    /// cells count as empty when their contents are null, and every other kind is read as
    /// BlockValue.
    /// </summary>
    private bool IsEmpty(AssignmentSource a)
    {
        switch (a.amub())
        {
        case ChangeKind.MarkerStart:
        case ChangeKind.MarkerEnd:
            return ((IndexedMarker)a.amuh()).GetValue() == 0;
        case ChangeKind.EdgeStart:
        case ChangeKind.EdgeEnd:
            return object.ReferenceEquals(((EdgeRecord)a.amuh()).gvrn(), Spacing2.eddg);
        case ChangeKind.Block:
        default:
            return ((BlockValue)a.amuh()).fxbc() == null;
        case ChangeKind.Cell:
            return ((EbzCell)a.amuh()).bgdj() == null;
        }
    }

    /// <summary>
    /// Splits b into nibbles, most significant first: 4660 (0x1234) gives 4660 / 4096 = 1, 4660 /
    /// 256 % 16 = 2, 4660 / 16 % 16 = 3 and 4660 % 16 = 4.
    /// </summary>
    private byte HighNibble(short a)
    {
        return (byte)(a / 4096);
    }

    private byte SecondNibble(short a)
    {
        return (byte)(a / 256 % 16);
    }

    private byte ThirdNibble(short a)
    {
        return (byte)(a / 16 % 16);
    }

    private byte LowNibble(short a)
    {
        return (byte)(a % 16);
    }

    internal void Clear()
    {
        this.entries.Remove(ChangeKind.PageIndex);
    }

    internal bool Remove(NibbleOperation a)
    {
        return this.Remove(a, 0, (INibbleSlot)this.GetRootNode());
    }

    /// <summary>
    /// Depth b counts levels from the root. Below 4 the slot is an inner node: its sixteen children
    /// are visited, each child that reports removal is unlinked, and the node itself reports
    /// removal once it has no children left.
    /// </summary>
    private bool Remove(NibbleOperation a, byte b, INibbleSlot c)
    {
        if (b < 4)
        {
            INibbleNode node = (INibbleNode)c;
            for (byte b2 = 0; b2 < 16; b2++)
            {
                INibbleSlot slot = node.amrw(b2);
                if (slot != null && this.Remove(a, (byte)(b + 1), slot))
                {
                    node.amrz(b2);
                }
            }
            if (node.amrv() == 0)
            {
                c = null;
            }
            return c == null;
        }
        // At depth 4 the slot is a leaf holding a PageIndexMap, which counts as removable after
        // the operation only when both its tertiary and quinary parts are null.
        PageIndexMap map = (PageIndexMap)((AssignmentSource)c).amuh();
        switch (a)
        {
        case NibbleOperation.ClearOptional:
            if (map.GetQuaternary() != null)
            {
                map.SetQuaternary(null);
                map.SetQuinary(null);
            }
            break;
        case NibbleOperation.PromoteTertiary:
            if (map.GetTertiary() != null)
            {
                map.SetPrimary(map.GetTertiary());
                map.SetSecondary(null);
            }
            break;
        case NibbleOperation.CopyPrimary:
            if (map.GetPrimary() != null && map.GetSecondary() == null)
            {
                map.SetSecondary(map.GetPrimary());
            }
            break;
        case NibbleOperation.Reset:
            map.ClearAll();
            break;
        }
        if (map.GetTertiary() == null && map.GetQuinary() == null)
        {
            c = null;
        }
        return c == null;
    }

    private Dictionary<ChangeKind, INibbleSlot> entries;
}
