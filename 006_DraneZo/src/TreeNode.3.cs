/*
 * Base for tree nodes whose name is the tag from GetTag. ReadXml fills the registered attributes
 * from an XML node. It adds the node to xh.btas when aetj is false for either of two specific
 * keys, and stores nodes with a non-empty fnla value under that value in bcub().cwhe(). WriteTree
 * emits an opening record, recurses through the children, then emits a closing record. MergeFrom
 * copies values over from a template.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

internal abstract class TreeNode : TreeNodeBase
{
    internal abstract TreeNode GetParent();

    internal abstract string GetTag();

    /// <summary>
    /// Gets object type name
    /// </summary>
    [SpecialName]
    public override string GetName()
    {
        return GetTag();
    }

    /// <summary>
    /// set attribures of Ui object from xml
    /// </summary>
    /// <param name="xh">Utillities class for Load object tree</param>
    internal virtual void ReadXml(gnp xh, XmlNode node)
    {
        // Nodes carrying either of these two tags read nothing from the XML.
        if (GetTag() != ResourceStrings.gjzz(1336253680) &&
            GetTag() != ResourceStrings.gjzz(1336581351))
        {
            //registerble attributes
            foreach (var entry in fnky())
            {
                entry.Value.aeto(node, entry.Key);
                if (entry.Key == ResourceStrings.gjzz(1336578832) ||
                    entry.Key == ResourceStrings.gjzz(1336051407))
                {
                    // Runs only for the two specific keys: this node is added to xh.btas when aetj
                    // returns false for that attribute.
                    if (!entry.Value.aetj())
                    {
                        xh.btas().Add(this);
                    }
                }
            }

            bctu(ka.aetn(node, ResourceStrings.gjzz(1336904501)));
            fnlb(ka.aetn(node, ResourceStrings.gjzz(1336924280)));

            // A null or empty fnla value skips registration in the lookup.
            if (!string.IsNullOrEmpty(fnla()))
            {
                bcub().cwhe()[fnla()] = this;
            }
        }
    }

    internal void WriteTree(StringBuilder drawItemRecords)
    {
        // Pre-order output. For a node A with a child B, the records come out as open A, open B,
        // close B, close A.
        drawItemRecords.AppendFormat(ResourceStrings.gjzz(1337906768), GetName(), bctt());
        foreach (TreeNodeBase child in bctx().bcsq())
        {
            ((TreeNode)child).WriteTree(drawItemRecords);
        }
        drawItemRecords.AppendFormat(ResourceStrings.gjzz(1337906760), GetName());
    }
    internal virtual void MergeFrom(TreeNode template)
    {
        // Copies a template value only when the template entry's aetj is false and this node's
        // entry under the same key has aetj true.
        foreach (var e in template.fnky())
        {
            if (e.Value.aetj())
                continue;
            if (fnky()[e.Key].aetj())
                fnky()[e.Key].aetm(e.Value.aetl());
        }
    }

    public override TreeNodeBase GetParentNode()
    {
        return GetParent();
    }

    /// <summary>
    /// By default returns the offered size unchanged.
    /// </summary>
    internal virtual SizeF MeasureSize(SizeF fitInto)
    {
        return fitInto;
    }
}
