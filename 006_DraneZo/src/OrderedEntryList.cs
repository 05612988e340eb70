/// <summary>
/// Builds a tree of entries from a flat sequence of (level, title, target) inserts and writes it
/// out as XML. The root has id -1, and current tracks the node inserted last. When a new node's
/// GetId is greater than current's, it becomes current's child. When it is smaller, the code climbs
/// ancestors until one has a smaller id and attaches the node there. When it is equal, the node
/// becomes a sibling. Inserts with a negative level or an empty title or target are ignored.
/// WriteTo emits one element carrying listId, then the root's children.
/// </summary>
internal sealed class OrderedEntryList
{
    private TreeNode15 root;
    private TreeNode15 current;
    private int listId;

    public OrderedEntryList(int listId)
    {
        root = new TreeNode15(-1, StringDecoder2.GetString(1580665988), string.Empty);
        current = root;
        this.listId = listId;
    }

    public void Insert(int level, string title, string target)
    {
        if (level < 0)
        {
            return;
        }
        if (!UtilityHelpers.HasLength(title))
        {
            return;
        }
        if (!UtilityHelpers.HasLength(target))
        {
            return;
        }
        TreeNode15 entry = new TreeNode15(level, title, target);
        if (entry.GetId() > current.GetId())
        {
            current.AddChild(entry);
        }
        else if (entry.GetId() < current.GetId())
        {
            while (current.GetId() >= entry.GetId())
            {
                current = current.GetParent();
            }
            current.AddChild(entry);
        }
        else
        {
            current.GetParent().AddChild(entry);
        }
        current = entry;
    }

    public void WriteTo(SafeXmlWriter writer)
    {
        writer.StartElement(StringDecoder2.GetString(1580884411));
        writer.WriteAttributeString(StringDecoder2.GetString(1580884040), listId.ToString());
        root.WriteChildren(writer);
        writer.EndElement();
    }
}
