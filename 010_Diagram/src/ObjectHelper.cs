/*
 * Static wrappers that forward loading, lookup, insertion and serialization calls to
 * ContainerNode, AttributeNode, TreeNode2 and PullParser members. Two routines stand on their own:
 * a pull-parser skip loop and a char-array fill. Each loader creates a new empty ContainerNode and
 * fills it from a file or stream.
 */
using System.IO;
using System.Xml;

/// <summary>
/// Helper methods for loading and querying document nodes.
/// </summary>
sealed class ObjectHelper
{
    public ObjectHelper()
    {
    }

    /// <summary>
    /// Loads a document from the given file.
    /// </summary>
    public static ContainerNode LoadFile(string uri)
    {
        // Uses no converter and turns off character checking.
        return LoadFile(uri, null, false);
    }

    /// <summary>
    /// Loads a document from the given file.
    /// </summary>
    public static ContainerNode LoadFile(string uri, IConverter converter, bool checkCharacters)
    {
        ContainerNode node = new ContainerNode();
        // The node starts empty and is filled by SaveCopy from uri.
        node.SaveCopy(uri, checkCharacters);
        return node;
    }

    /// <summary>
    /// Loads a document from the given stream.
    /// </summary>
    public static ContainerNode LoadStream(Stream stream, IConverter converter, bool checkCharacters)
    {
        ContainerNode node = new ContainerNode();
        // The converter is assigned through Owner before SaveToStream runs, so it is already in
        // place for that call.
        node.Owner(converter);
        node.SaveToStream(stream, checkCharacters);
        return node;
    }

    /// <summary>
    /// Loads a document from the given stream.
    /// </summary>
    public static ContainerNode LoadStream(Stream stream)
    {
        ContainerNode node = new ContainerNode();
        node.SaveToStream(stream, false);
        return node;
    }

    public static bool HasItems(AttributeNode node)
    {
        return node.IsLeaf();
    }

    public static NodeList2 GetEntry(AttributeNode node, string name, string namespaceUri)
    {
        return node.CreateSelector(name, namespaceUri);
    }

    public static PropertyNode FindByName(AttributeNode node, string name)
    {
        // Linear scan of the children in order. The first child whose LocalName matches exactly
        // (ordinal, case-sensitive) is returned; the namespace is not considered.
        NamedItemCollection4 items = node.GetChildCollection();
        for (int i = 0; i < items.Count; i++)
        {
            PropertyNode item = items[i];
            if (item.LocalName == name)
            {
                return item;
            }
        }
        // Reached when no child matches, including an empty collection.
        return null;
    }

    /// <summary>
    /// Unlike FindByName, this looks up by both name and namespace through FindByKey.
    /// </summary>
    public static PropertyNode GetOrAddItem(AttributeNode node, string name, string namespaceUri)
    {
        return node.GetChildCollection().FindByKey(name, namespaceUri);
    }

    public static PropertyNode FindItem(TreeNode2 node, PropertyNode item)
    {
        return node.GetChildCollection().AddOwned(item);
    }

    public static TreeNode2 GetRoot(TreeNode2 node)
    {
        return node.GetFirstChild();
    }

    public static TreeNode2 Combine(TreeNode2 node, TreeNode2 newChild, TreeNode2 refChild)
    {
        return node.InsertAfter(newChild, refChild);
    }

    public static string GetValueText(TreeNode2 node, bool prettyPrint)
    {
        // PrettyPrint stays as set on the node after this returns.
        node.PrettyPrint = prettyPrint;
        return node.XmlText;
    }

    public static string GetFormattedText(TreeNode2 node, bool prettyPrint)
    {
        node.PrettyPrint = prettyPrint;
        // Same pattern as GetValueText, but it reads SerializeToString instead of XmlText.
        return node.SerializeToString();
    }

    public static void SetText(TreeNode2 node, string text)
    {
        node.SetText(text);
    }

    public static string GetDisplayText(TreeNode2 node)
    {
        return node.GetInnerText();
    }

    public static int GetLength(PullParser parser)
    {
        return 0;
    }

    public static string GetNameAt(PullParser parser, int index)
    {
        return null;
    }

    public static string GetValueAt(PullParser parser, int index)
    {
        return null;
    }

    public static XmlNodeType GetKind(TreeNode2 node)
    {
        return node.NodeKind;
    }

    public static void SetValue(AttributeNode node, string name)
    {
        node.RemoveAttribute(name);
    }

    internal static string GetContent(AttributeNode node)
    {
        return node.SerializeToString();
    }

    /// <summary>
    /// Skips nodes until a start element or the end of the current element is reached.
    /// </summary>
    public static bool ReadUntilMatch(PullParser parser)
    {
        // Loops until one of three node types is reached; every other node type, such as text or
        // comments, is passed over with Skip. Example: on text, then a comment, then <a>, Skip
        // runs twice and true is returned with the parser still on <a>.
        while (true)
        {
            switch (parser.NodeType())
            {
                case XmlNodeType.Element:
                    return true;
                case XmlNodeType.EndElement:
                    // The end tag is consumed, so the caller continues after the enclosing
                    // element.
                    parser.ReadNext();
                    return false;
                // None means there is no current node, such as at end of input, so the loop stops
                // instead of skipping forever.
                case XmlNodeType.None:
                    return false;
            }
            parser.Skip();
        }
    }

    /// <summary>
    /// Initializes an array with the specified char range.
    /// </summary>
    internal static void Fill(char[] array, int fromPosition, int toPosition, char value)
    {
        // Fills the half-open range [fromPosition, toPosition): from 2 to 5 writes indexes 2, 3
        // and 4. When fromPosition >= toPosition nothing is written, and an index outside the
        // array throws IndexOutOfRangeException.
        for (; fromPosition < toPosition; fromPosition++)
        {
            array[fromPosition] = value;
        }
    }
}
