/*
 * Base class for configuration nodes read from XML. Each node supplies its tag name, loads its
 * attribute rules from an XmlNode, can copy attribute values from another node, and can write
 * itself and its children out as nested text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;

internal abstract class ConfigNode : ElementBase8
{
    internal abstract ConfigNode ParentNode();

    internal abstract string GetTagName();

    public override string GetName()
    {
        return GetTagName();
    }

    /// <summary>
    /// Two tag names skip loading entirely. For any other tag, every attribute rule reads its value
    /// from node. For two particular keys, a rule whose ekhc() is false also adds this node to the
    /// context's item list, so the node is added twice if both keys qualify.
    /// </summary>
    internal virtual void LoadFrom(XmlContext context, XmlNode node)
    {
        if (GetTagName() != StringDecoder2.DecodeString(1581113938) && GetTagName() != StringDecoder2.DecodeString(1580375793))
        {
            foreach (KeyValuePair<string, AttributeRule> entry in GetItems())
            {
                entry.Value.ekhh(node, entry.Key);
                if (entry.Key == StringDecoder2.DecodeString(1580374556) || entry.Key == StringDecoder2.DecodeString(1580917849))
                {
                    if (!entry.Value.ekhc())
                    {
                        context.GetItemList().Add(this);
                    }
                }
            }
            SetName2(AttributeRule.ekhg(node, StringDecoder2.DecodeString(1580696750)));
            SetName3(AttributeRule.ekhg(node, StringDecoder2.DecodeString(1580718051)));
            // A non-empty name stores this node in the enclosing container's map under that name.
            if (!string.IsNullOrEmpty(GetName5()))
            {
                GetEnclosingContainer().ehdp()[GetName5()] = this;
            }
        }
    }

    /// <summary>
    /// Writes an opening entry with the name and GetName4, recurses depth-first into the children,
    /// then writes a closing entry; every child must be a ConfigNode or the cast throws.
    /// </summary>
    internal void AppendTree(StringBuilder builder)
    {
        builder.AppendFormat(StringDecoder2.DecodeString(1579563000), GetName(), GetName4());
        foreach (ElementBase8 child in GetChildren().gfqj())
        {
            ((ConfigNode)child).AppendTree(builder);
        }
        builder.AppendFormat(StringDecoder2.DecodeString(1579562880), GetName());
    }

    /// <summary>
    /// Copies a value only where the other node's rule has ekhc() false and this node's rule for
    /// the same key has ekhc() true.
    /// </summary>
    internal virtual void CopyStateFrom(ConfigNode other)
    {
        foreach (KeyValuePair<string, AttributeRule> entry in other.GetItems())
        {
            if (entry.Value.ekhc())
            {
                continue;
            }
            if (GetItems()[entry.Key].ekhc())
            {
                GetItems()[entry.Key].ekhf(entry.Value.ekhe());
            }
        }
    }

    public override ElementBase8 CreateEmpty()
    {
        return ParentNode();
    }

    internal virtual SizeF ApplySize(SizeF size)
    {
        return size;
    }
}
