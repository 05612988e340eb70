/*
 * Models a named node in a tree with a parent link and a child list. FindChild returns the first
 * child whose name matches without regard to case, and GetPath joins names from the root down.
 */
using System.Collections.Generic;
using System.Text;

internal class TreeNode2
{
    private string name;

    private TreeNode2 parent;

    /// <summary>
    /// GetChildren hands out this list itself, and SetParent never adds to it, so the parent and
    /// child links are not linked automatically.
    /// </summary>
    private List<TreeNode2> children = new System.Collections.Generic.List<TreeNode2>();

    public TreeNode2()
    {
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string name)
    {
        this.name = name;
    }

    public List<TreeNode2> GetChildren()
    {
        return children;
    }

    public TreeNode2 GetParent()
    {
        return parent;
    }

    public void SetParent(TreeNode2 parent)
    {
        this.parent = parent;
    }

    public TreeNode2 FindChild(string name)
    {
        foreach (TreeNode2 node in children)
        {
            // A child with a null name throws NullReferenceException here, and a later duplicate
            // name is never reached.
            if (node.GetName().Equals(name, System.StringComparison.InvariantCultureIgnoreCase))
            {
                return node;
            }
        }
        return null;
    }

    public string GetPath()
    {
        StringBuilder sb = new StringBuilder(GetName());
        for (TreeNode2 p = parent; p != null; p = p.GetParent())
        {
            // Prepends the separator and then the ancestor's name, so root "a", child "b" and node
            // "c" give "a", separator, "b", separator, "c".
            sb.Insert(0, StringDecoder2.GetString(1580711810)).Insert(0, p.GetName());
        }
        return sb.ToString();
    }
}
