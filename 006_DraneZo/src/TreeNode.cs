/*
 * Builds a tree from TreeNode11 items and tracks, per key, which descendants still lack a
 * LayoutNode9 value. A child added without a value registers under its own key and under every key
 * still pending in its subtree. The parent's pending map thus gathers all unresolved keys below
 * it. Collect later passes a resolved key and its values down to the waiting nodes, sets the value
 * where the key matches, and drops the key from pending. HasItems reports true once nothing is
 * pending.
 */
using System.Collections.Generic;

/// <summary>A named tree entry whose value is resolved later through its key.</summary>
internal sealed class TreeNode : RankedBase, ISymbolProvider
{
    private string name;
    private string key;
    private LayoutNode9 value;
    private List<TreeNode> children = new List<TreeNode>();
    private bool enabled = true;
    /// <summary>
    /// Maps each unresolved key to the direct children whose subtree still needs it.
    /// </summary>
    private Dictionary<string, List<TreeNode>> pending = new Dictionary<string, List<TreeNode>>();

    public TreeNode(ObjectCollector2 collector)
    {
        key = null;
        ermb = 2;
        enabled = true;
        for (int i = 0; i < collector.GetItems().Count; i++)
        {
            TreeNode11 item = collector.GetItems()[i];
            AddChild(CreateNode(item));
        }
    }

    public TreeNode(TreeNode11 item)
    {
        name = item.GetValueText();
        enabled = item.IsEnabled();
        key = item.GetAltText();
    }

    public TreeNode()
    {
        key = null;
        ermb = 2;
        enabled = true;
    }

    public TreeNode(string name, bool enabled, LayoutNode9 value, string key)
    {
        this.name = name;
        this.enabled = enabled;
        this.value = value;
        this.key = key;
    }

    private void AddPending(string pendingKey, TreeNode node)
    {
        List<TreeNode> nodes;
        if (!pending.TryGetValue(pendingKey, out nodes))
        {
            nodes = new List<TreeNode>();
            pending.Add(pendingKey, nodes);
        }
        nodes.Add(node);
    }

    public string GetKey()
    {
        return key;
    }

    public void AddChild(TreeNode child)
    {
        children.Add(child);
        // Children that already hold a value add nothing to pending.
        if (child.value == null)
        {
            AddPending(child.GetKey(), child);
            foreach (string childKey in child.Names())
            {
                AddPending(childKey, child);
            }
        }
    }

    public string GetName()
    {
        return name;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public int GetChildCount()
    {
        return children.Count;
    }

    public TreeNode GetChild(int index)
    {
        return children[index];
    }

    public LayoutNode9 GetValue()
    {
        return value;
    }

    public bool HasItems()
    {
        if (pending == null)
        {
            return true;
        }
        return pending.Count == 0;
    }

    public string[] Names()
    {
        string[] names = new string[pending.Keys.Count];
        pending.Keys.CopyTo(names, 0);
        return names;
    }

    public void Collect(string resolvedKey, List<LayoutNode9> values)
    {
        // Only the first element is used, so an empty list throws here when the key matches.
        if (resolvedKey.Equals(key))
        {
            value = values[0];
        }
        List<TreeNode> nodes;
        if (pending.TryGetValue(resolvedKey, out nodes))
        {
            foreach (TreeNode node in nodes)
            {
                ((ISymbolProvider)node).Collect(resolvedKey, values);
            }
        }
        // The key is removed whether or not any child was waiting, so Names and HasItems forget it
        // after one call.
        pending.Remove(resolvedKey);
    }

    public override string GetLabel()
    {
        return StringDecoder2.GetString(1580952610);
    }

    private TreeNode CreateNode(TreeNode11 item)
    {
        TreeNode node = new TreeNode(item);
        int i = 0;
        while (i < item.GetChildren().Count)
        {
            TreeNode11 child = item.GetChildren()[i];
            // The child's subtree is built before the child is added, so AddChild sees every key
            // pending below it.
            node.AddChild(CreateNode(child));
            i++;
        }
        return node;
    }
}
