/*
 * Provides lookups and loaders over a node tree: attribute values are read from NamedValueNode
 * instances by scanning their attribute collection, child elements are found by walking a sibling
 * chain, ChartSheetTree instances are built from text or a stream, and a token reader can be moved
 * to its next element. Both value getters delegate to the attribute finders and return null for
 * any node that is not a NamedValueNode or has no matching attribute.
 */
using System.IO;

internal sealed class DocumentHelpers
{
    internal static string GetAttributeValue(Node node, string name)
    {
        if (!(node is NamedValueNode))
        {
            return null;
        }
        // Only the first attribute whose bcpg equals name exactly is used, and its bcph is the
        // result.
        TextAttribute attribute = FindChildNode((NamedValueNode)node, name);
        if (attribute != null)
        {
            return attribute.bcph;
        }
        return null;
    }

    internal static string FindAttributeValue(Node node, string name, bool matchLocalName)
    {
        if (!(node is NamedValueNode))
        {
            return null;
        }
        TextAttribute attribute = FindChildNodeMatch((NamedValueNode)node, name, matchLocalName);
        if (attribute != null)
        {
            return attribute.bcph;
        }
        return null;
    }

    internal static NamedValueNode FindElement(Node node, string name)
    {
        // Walks the children from bcpq() through successive bcps() calls and returns the first one
        // of kind Element whose bcpg equals name, using case-sensitive ordinal string equality, or
        // null if none matches.
        for (Node child = node.bcpq(); child != null; child = child.bcps())
        {
            if (child.bcpe == NodeKind2.Element && child.bcpg == name)
            {
                return (NamedValueNode)child;
            }
        }
        return null;
    }

    public static ChartSheetTree LoadText(string text)
    {
        return ParseText(text, null, false);
    }

    public static ChartSheetTree ParseText(string text, NodeFilter filter, bool flag)
    {
        ChartSheetTree tree = new ChartSheetTree();
        tree.bumx(text, flag, false);
        return tree;
    }

    public static ChartSheetTree ParseStream(Stream stream, NodeFilter filter, bool flag)
    {
        ChartSheetTree tree = new ChartSheetTree();
        // The filter is handed to the tree before the stream overload of bumx reads the input.
        tree.bumx(filter);
        tree.bumx(stream, flag, false);
        return tree;
    }

    public static ChartSheetTree LoadStream(Stream stream)
    {
        ChartSheetTree tree = new ChartSheetTree();
        tree.bumx(stream, false, false);
        return tree;
    }

    public static NodeChain ResolveChild(NamedValueNode node, string first, string second)
    {
        return node.bcpk(first, second);
    }

    public static TextAttribute FindChildNode(NamedValueNode node, string name)
    {
        PropertyCollection attributes = node.Attributes();
        for (int i = 0; i < attributes.Count; i++)
        {
            TextAttribute attribute = attributes[i];
            if (attribute.bcpg == name)
            {
                return attribute;
            }
        }
        return null;
    }

    public static TextAttribute FindChildNodeMatch(NamedValueNode node, string name, bool matchLocalName)
    {
        PropertyCollection attributes = node.Attributes();
        for (int i = 0; i < attributes.Count; i++)
        {
            TextAttribute attribute = attributes[i];
            // With matchLocalName false this is the same exact bcpg comparison as FindChildNode;
            // with it true, the attribute's bcpo() value is tested against name through
            // StringHelper.bfha instead.
            if (!matchLocalName)
            {
                if (attribute.bcpg == name)
                {
                    return attribute;
                }
            }
            else if (StringHelper.bfha(attribute.bcpo(), name))
            {
                return attribute;
            }
        }
        return null;
    }

    public static string SerializeWithFlag(Node node, bool flag)
    {
        // Setting bcpj writes to the node itself, so the flag stays set after the call returns.
        node.bcpj = flag;
        return node.GetLabel();
    }

    public static string Serialize(Node node)
    {
        return node.GetKey();
    }

    public static bool AdvanceToStart(XmlTokenReader reader)
    {
        while (true)
        {
            // Element returns true without consuming it, EndElement is consumed by SkipNode before
            // returning false, None returns false, and any other kind is skipped so the loop reads
            // the next token.
            switch (reader.GetNodeType())
            {
                case NodeKind2.Element:
                    return true;
                case NodeKind2.EndElement:
                    reader.SkipNode();
                    return false;
                case NodeKind2.None:
                    return false;
                default:
                    reader.SkipElementContent();
                    break;
            }
        }
    }
}
