/*
 * Holds a root item, a display name and an ordered list of children, and exposes them as a single
 * header entry and an array of labelled links.
 */
using System.Collections.Generic;

internal sealed class TreeNode : TreeNodeBase
{
    private RootItem root;
    private string displayName;

    private List<ChildItem> children = new List<ChildItem>();

    internal TreeNode()
    {
    }

    public List<ChildItem> GetChildren()
    {
        return children;
    }

    public void SetChildren(List<ChildItem> value)
    {
        children = value;
    }

    public RootItem GetRoot()
    {
        return root;
    }

    public void SetRoot(RootItem value)
    {
        root = value;
    }

    public string GetDisplayName()
    {
        return displayName;
    }

    public void SetDisplayName(string value)
    {
        displayName = value;
    }

    public HeaderEntry[] GetHeaders()
    {
        // Always exactly one entry, with the display name as the third of its four arguments.
        HeaderEntry[] result = new HeaderEntry[1];
        result[0] = new HeaderEntry(
            StringTable.euzi(-924823218),
            StringTable.euzi(-924393221),
            displayName,
            StringTable.euzi(-924813513)
        );
        return result;
    }

    public ChildLink[] GetChildLinks()
    {
        List<ChildLink> result = new List<ChildLink>();

        // The root link always comes first and is added even when root is null, so two children
        // give three links, with the children following in list order.
        result.Add(new ChildLink(StringTable.euzi(-924800882), root));

        foreach (ChildItem child in children)
        {
            result.Add(new ChildLink(StringTable.euzi(-924820727), child));
        }

        return result.ToArray();
    }
}
