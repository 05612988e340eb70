/*
 * Maps each fqf kind to the root of a four-level, sixteen-way tree keyed by the hex digits of a
 * short code. Its axg leaves each hold a CachedItem chosen by kind. GetOrCreateEntry walks down
 * from the most significant digit and, when create is set, builds any missing nodes. ReleaseEntry
 * lowers a leaf's count; once the count is zero and the item is empty, it unlinks the leaf and
 * every ancestor left childless. Prune walks only the kind-6 tree: it clears leaf fields by mode
 * and drops whatever ends up empty.
 */
using System.Collections.Generic;

internal sealed class GlyphCache
{
    private readonly System.Collections.Generic.Dictionary<fqf, drv> entries = new System.Collections.Generic.Dictionary<
        fqf, drv>();

    internal GlyphCache()
    {
    }

    /// <summary>
    /// Returns the kind-6 root, or null when there is no kind-6 tree yet; Prune starts from here.
    /// </summary>
    internal umk GetCachedEntry()
    {
        if (entries.TryGetValue((fqf)6, out var entry))
        {
            return (umk)entry;
        }

        return null;
    }

    /// <summary>
    /// level tracks the walk. After each node that exists it is -1. When a node is missing, it
    /// keeps the depth from which building must start: 0 root, 1 to 3 inner nodes, 4 leaf.
    /// </summary>
    internal axg GetOrCreateEntry(fqf kind, short code, bool create)
    {
        int level = 0;
        byte nibble = 0;
        drv parent = null;
        entries.TryGetValue(kind, out var node);
        // With no root and create false, the result is null; with create true, level stays 0 and
        // the whole path is built.
        if (!CanContinue(node, create, ref level))
        {
            return null;
        }

        if (level < 0)
        {
            parent = node;
            nibble = GetNibble3(code);
            node = ((umk)node).fkwz(nibble);
            level = 1;
            if (!CanContinue(node, create, ref level))
            {
                return null;
            }

            if (level < 0)
            {
                parent = node;
                nibble = GetNibble2(code);
                node = ((umk)node).fkwz(nibble);
                level = 2;
                if (!CanContinue(node, create, ref level))
                {
                    return null;
                }

                if (level < 0)
                {
                    parent = node;
                    nibble = GetNibble1(code);
                    node = ((umk)node).fkwz(nibble);
                    level = 3;
                    if (!CanContinue(node, create, ref level))
                    {
                        return null;
                    }

                    if (level < 0)
                    {
                        parent = node;
                        nibble = GetNibble0(code);
                        node = ((umk)node).fkwz(nibble);
                        // A leaf that is found is returned at once. A missing leaf gives null
                        // unless create asks for it to be built.
                        if (node == null & create)
                        {
                            level = 4;
                        }
                        else
                        {
                            return (axg)node;
                        }
                    }
                }
            }
        }

        // Each block below runs for every level from the first missing one down. It builds a node,
        // links it under the current digit and moves on to the next digit, reusing the parent and
        // nibble that the walk left.
        if (level <= 0)
        {
            // ReleaseEntry removes the map entry using the root's fkwx() byte, so the root is
            // keyed by its kind.
            node = umk.fkww((byte)(int)kind, null);
            entries.Add(kind, node);
            parent = node;
            nibble = GetNibble3(code);
        }

        if (level <= 1)
        {
            node = umk.fkww(nibble, (umk)parent);
            ((umk)parent).fkxb(nibble, node);
            parent = node;
            nibble = GetNibble2(code);
        }

        if (level <= 2)
        {
            node = umk.fkww(nibble, (umk)parent);
            ((umk)parent).fkxb(nibble, node);
            parent = node;
            nibble = GetNibble1(code);
        }

        if (level <= 3)
        {
            node = umk.fkww(nibble, (umk)parent);
            ((umk)parent).fkxb(nibble, node);
            parent = node;
            nibble = GetNibble0(code);
        }

        if (level <= 4)
        {
            node = new axg(kind, code, (umk)parent, CreateItem(kind));
            ((umk)parent).fkxb(nibble, node);
        }

        return (axg)node;
    }

    /// <summary>
    /// Chooses the item type by kind; kind 4 and any unlisted kind share the hsp case. IsEmpty for
    /// kinds 0 to 5 and Prune's mtq cast rely on this mapping.
    /// </summary>
    private CachedItem CreateItem(fqf kind)
    {
        switch (kind)
        {
            case (fqf)6:
                return new mtq(0x1);
            case (fqf)0:
            case (fqf)1:
                return new qwo((heg)120, 0, (byte)0x1);
            case (fqf)2:
            case (fqf)3:
                return new xrt((heg)117, pog.ecta, (byte)0x1);
            case (fqf)5:
                return new oda((heg)71, (byte)0x1, (List<int>)null);
            case (fqf)4:
            default:
                return new hsp((heg)119, (ifp)null, (byte)0x1);
        }
    }

    /// <summary>
    /// Returns false only when the node is missing and create is false. An existing node sets level
    /// to -1 so the walk goes deeper; a missing node leaves level as the depth to start building
    /// from.
    /// </summary>
    private bool CanContinue(drv node, bool create, ref int level)
    {
        if (node == null)
        {
            return create;
        }

        level = -1;
        return true;
    }

    /// <summary>
    /// The count is lowered first. Removal goes ahead only when it reaches zero and the item is
    /// empty. Removal then climbs through the parents, deleting the child digit at each level and
    /// stopping at the first node that still has children. If it passes the root, it drops the kind
    /// from the map.
    /// </summary>
    internal void ReleaseEntry(axg entry)
    {
        int count = entry.ambb();
        entry.ambc(count - 1);
        if (entry.ambb() != 0)
        {
            return;
        }

        if (!IsEmpty(entry))
        {
            return;
        }

        umk node = entry.bith();
        // The leaf is unlinked from its parent by the lowest digit of its code.
        byte nibble = GetNibble0(entry.amau());
        node.fkxc(nibble);
        nibble = node.fkwx();
        if (node.fkwy() != 0)
        {
            return;
        }

        do
        {
            node = node.bith();
            if (node == null)
            {
                entries.Remove((fqf)(int)nibble);
                return;
            }

            node.fkxc(nibble);
            nibble = node.fkwx();
        } while (node.fkwy() == 0);
    }

    /// <summary>
    /// Groups kinds 0 to 5 in the same way as CreateItem and casts the item to match.
    /// </summary>
    private bool IsEmpty(axg entry)
    {
        switch (entry.amat())
        {
            case (fqf)0:
            case (fqf)1:
                return ((qwo)entry.amaz()).ejvj() == 0;
            case (fqf)2:
            case (fqf)3:
                return ReferenceEquals(((xrt)entry.amaz()).gbte(), pog.ecta);
            case (fqf)5:
                return ((oda)entry.amaz()).dtxt() == null;
            case (fqf)4:
            default:
                return ((hsp)entry.amaz()).cibe() == null;
        }
    }

    /// <summary>
    /// The digit helpers read the code from most to least significant; for 0x1234, GetNibble3 to
    /// GetNibble0 give 1, 2, 3, 4.
    /// </summary>
    private byte GetNibble3(short code) => (byte)(code / 0x1000);

    private byte GetNibble2(short code) => (byte)((code / 0x100) % 0x10);

    private byte GetNibble1(short code) => (byte)((code / 0x10) % 0x10);

    private byte GetNibble0(short code) => (byte)(code % 0x10);

    /// <summary>
    /// Drops only the kind-6 tree; trees for other kinds stay.
    /// </summary>
    internal void Clear()
    {
        entries.Remove((fqf)6);
    }

    internal bool Prune(ocr mode)
    {
        return Prune(mode, 0, GetCachedEntry());
    }

    /// <summary>
    /// Depths 0 to 3 are branches and depth 4 is a leaf, one level per code digit. A branch returns
    /// true, so its parent unlinks it, once it has no children left. A leaf returns true when both
    /// dlhk() and dlho() are null after the update for its mode.
    /// </summary>
    private bool Prune(ocr mode, byte depth, drv node)
    {
        if (depth < 4)
        {
            umk branch = (umk)node;
            for (byte index = 0; index < 0x10; index++)
            {
                var child = branch.fkwz(index);
                if (child != null)
                {
                    if (Prune(mode, (byte)(depth + 1), child))
                    {
                        branch.fkxc(index);
                    }
                }
            }

            if (branch.fkwy() == 0)
            {
                node = null;
            }

            return node == null;
        }

        mtq item = (mtq)((axg)node).amaz();
        // Each of modes 0 to 3 clears or moves different mtq fields; any other mode changes
        // nothing before the emptiness check.
        switch (mode)
        {
            case (ocr)0:
                if (item.dlhm() != null)
                {
                    item.dlhn(null);
                    item.dlhp(null);
                }

                break;
            case (ocr)1:
                if (item.dlhk() != null)
                {
                    item.dlhh(item.dlhk());
                    item.dlhj(null);
                }

                break;
            case (ocr)2:
                if (item.dlhg() != null && item.dlhi() == null)
                {
                    item.dlhj(item.dlhg());
                }

                break;
            case (ocr)3:
                item.__nb723d80c9236dcbe24e92a50();
                break;
        }

        if (item.dlhk() == null && item.dlho() == null)
        {
            node = null;
        }

        return node == null;
    }
}
