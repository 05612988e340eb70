/*
 * Writes a section node. When the node has more than one child and none of the marker kind, it
 * first moves its children into a new xb group. It then writes opening output, each frsm string,
 * three attributes and the closing.
 */
using System.Collections.Generic;

internal sealed class SectionNode : vwi
{
    public SectionNode(dbu owner, vwi parent, fad format)
        : base(owner, parent, format)
    {
        frsv(StringTable2.GetString2(2121869052));
    }

    public override void WriteNode(ContentWriter writer)
    {
        // Example: children of kinds X, Y and the skipped kind give a group holding X and Y, and
        // only the skipped child stays in this list.
        if (!ContainsMarkerChild() && frst().Count > 1)
        {
            xb group = new xb(btoz(), this, frsq());
            foreach (vwi item in frst())
            {
                if (item.frsu() == StringTable2.GetString2(2121869041))
                {
                    continue;
                }

                if (item.frsu() != StringTable2.GetString2(2121868932))
                {
                    // Each moved child is reparented to the group before the group takes its frso
                    // value and adds it.
                    item.frss(group);
                    group.frsp(item.frso());
                    group.frst().Add(item);
                }
            }

            List<vwi> children = frst();
            // The removal runs after the loop, because changing a List inside its own foreach
            // throws InvalidOperationException.
            children.RemoveAll(node => node.frsu() != StringTable2.GetString2(2121869041) && node.frsu() != StringTable2.GetString2(2121868932));
        }

        frsl(writer);
        writer.ejfa(this);
        writer.aoyz();
        writer.aoyv(StringTable2.GetString2(2121868887));
        foreach (string item2 in frsm())
        {
            writer.aoyv(item2);
            writer.aoyx();
        }

        writer.aoyv(StringTable2.GetString2(2122303913));
        writer.aozb(StringTable2.GetString2(2121874294), frsr().btpb());
        writer.aozb(StringTable2.GetString2(2121873580), frsu());
        writer.aozb(StringTable2.GetString2(2121873586), StringTable2.GetString2(2121869290));
        writer.aoza();
        writer.ejfb();
    }

    /// <summary>
    /// Scans the children and stops at the first one whose kind equals the marker string; it
    /// returns false for an empty list.
    /// </summary>
    private bool ContainsMarkerChild()
    {
        foreach (vwi item in frst())
        {
            if (item.frsu() == StringTable2.GetString2(2121868932))
            {
                return true;
            }
        }

        return false;
    }
}
