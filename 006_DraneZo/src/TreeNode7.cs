/*
 * Models a tree of numbered levels and prints it as a text outline. Nodes are either built from
 * children, which decide the final flag, or made by Build, which turns a level path into a single
 * chain of final nodes. Write walks the tree depth first, writing one line per node and growing
 * the indent. Each child is paired with a property set looked up from its parent's Extent by
 * level, or shown with a title instead. ToDisplayString runs that walk with a pooled builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// A node of a tree of levels that can be printed as an outline.
/// </summary>
internal partial class TreeNode7
{
    private int level;
    private bool isFinal;
    private bool isNested;
    private IEnumerable<TreeNode7> children;
    private bool isExpanded;
    private bool isHidden;

    public TreeNode7(int level, IEnumerable<TreeNode7> children)
    {
        SetLevel(level);
        SetChildren(children ?? new TreeNode7[0]);
        if (children != null && children.Any())
        {
            // A node is final only if it has at least one child and every non-null child is final;
            // for example, children [final, null, non-final] give false, while a null or empty
            // list leaves the default false.
            SetIsFinal(!children.Where(child => child != null).Any(child => !child.GetIsFinal()));
        }
    }

    internal int GetLevel()
    {
        return level;
    }

    internal void SetLevel(int value)
    {
        level = value;
    }

    internal bool GetIsFinal()
    {
        return isFinal;
    }

    internal void SetIsFinal(bool value)
    {
        isFinal = value;
    }

    internal bool GetIsNested()
    {
        return isNested;
    }

    internal void SetIsNested(bool value)
    {
        isNested = value;
    }

    internal IEnumerable<TreeNode7> GetChildren()
    {
        return children;
    }

    internal void SetChildren(IEnumerable<TreeNode7> value)
    {
        children = value;
    }

    internal bool HasChildren()
    {
        return GetChildren().Any();
    }

    internal bool GetIsExpanded()
    {
        return isExpanded;
    }

    private void SetIsExpanded(bool value)
    {
        isExpanded = value;
    }

    /// <summary>
    /// Always marks this node expanded; the level is copied only when other is non-null.
    /// </summary>
    public void CopyFrom(TreeNode7 other)
    {
        SetIsExpanded(true);
        if (other != null)
        {
            SetLevel(other.GetLevel());
        }
    }

    internal bool GetIsHidden()
    {
        return isHidden;
    }

    internal void SetIsHidden(bool value)
    {
        isHidden = value;
    }

    /// <summary>
    /// True only for an unbroken chain in which every node is non-final, at level 0 and has at most
    /// one child, ending at a leaf; a node with two children makes it false at once.
    /// </summary>
    public bool IsLinear()
    {
        if (GetIsFinal() || GetLevel() != 0 || SequenceHelpers.Count<TreeNode7>(GetChildren()) > 1)
        {
            return false;
        }
        if (!HasChildren())
        {
            return true;
        }
        return GetChildren().First().IsLinear();
    }

    public TreeNode7 Build(IPropertySet from, IPropertySet to, IEnumerable<int> levels)
    {
        IEnumerable<int> path = FindPath(from, to, levels);
        if (path.Any())
        {
            // The path is reversed so its last entry becomes the root, then each following level
            // is attached as the sole child of the previous node; Aggregate ends at the deepest
            // node, but root is what is returned. An empty path yields null.
            path = path.Reverse().ToList();
            TreeNode7 root = new TreeNode7(path.First());
            root.SetIsFinal(true);
            path.Skip(1).Aggregate(root, (parent, level) =>
            {
                TreeNode7 child = new TreeNode7(level);
                child.SetIsFinal(true);
                parent.SetChildren(new TreeNode7[] { child });
                return child;
            });
            return root;
        }
        return null;
    }

    public void Write(StringBuilder builder, IPropertySet node, string indent, bool isLast)
    {
        Write(builder, node, indent, isLast, null, null);
    }

    public void Write(StringBuilder builder, IPropertySet node, string indent, bool isLast, string title)
    {
        Write(builder, node, indent, isLast, title, null);
    }

    public void Write(StringBuilder builder, IPropertySet node, string indent, bool isLast, string title, IList<IPropertySet> nodes)
    {
        if (nodes != null)
        {
            // The node is added before its line is printed, so nodes.Count - 1 is its zero-based
            // index in walk order.
            nodes.Add(node);
        }
        builder.Append(indent);
        if (isLast)
        {
            builder.Append(StringDecoder2.GetString(1580287756));
            if (nodes != null)
            {
                builder.AppendFormat(StringDecoder2.GetString(1580289968), nodes.Count - 1);
            }
            indent += StringDecoder2.GetString(1580665401);
        }
        else
        {
            builder.Append(StringDecoder2.GetString(1580287751));
            if (nodes != null)
            {
                builder.AppendFormat(StringDecoder2.GetString(1580289968), nodes.Count - 1);
            }
            indent += StringDecoder2.GetString(1580287774);
        }

        if (title == null)
        {
            string name = node.__ne961bedff80318a39f56d429().ToLower();
            // Only the last occurrence of the suffix is cut from the lowercased name, along with
            // anything after it.
            if (name.EndsWith(StringDecoder2.GetString(1580287962)))
            {
                name = name.Substring(0, name.LastIndexOf(StringDecoder2.GetString(1580287962)));
            }
            builder.AppendFormat(StringDecoder2.GetString(1580289604), name, node.GetType().Name, GetLevel(), GetIsFinal());
        }
        else
        {
            // The character whose index equals this node's level is wrapped in brackets; for
            // example, title "abc" at level 1 prints "a[b]c".
            title = new string(title.SelectMany<char, char>(HighlightChar).ToArray());
            builder.AppendFormat(StringDecoder2.GetString(1580289640), title, GetLevel(), GetIsFinal());
        }
        builder.Append('\n');
        if (!GetChildren().Any())
        {
            return;
        }

        if (node is IStyleSettings)
        {
            int i = 0;
            // Null children are skipped, and the count is taken again on each pass, so only the
            // last non-null child gets the closing connector.
            IEnumerable<TreeNode7> visibleChildren = GetChildren().Where(child => child != null);
            foreach (TreeNode7 child in visibleChildren)
            {
                // Children of a style-settings node print with no property set and show the
                // parent's title instead.
                child.Write(builder, null, indent, i == SequenceHelpers.Count<TreeNode7>(visibleChildren) - 1, ((IStyleSettings)node).GetTitle(), nodes);
                i++;
            }
        }
        else
        {
            int j = 0;
            IEnumerable<TreeNode7> visibleChildren = GetChildren().Where(child => child != null);
            foreach (TreeNode7 child in visibleChildren)
            {
                // Each child's property set is looked up in the parent's Extent by the child's
                // level, so that level must be a valid key there.
                child.Write(builder, node.Extent()[child.GetLevel()], indent, j == SequenceHelpers.Count<TreeNode7>(visibleChildren) - 1, null, nodes);
                j++;
            }
        }
    }

    public string ToDisplayString(IPropertySet node, IList<IPropertySet> nodes)
    {
        StringBuilder builder = StringBuilderPool.Rent();
        // The root starts with no indent and is treated as the last entry.
        Write(builder, node, string.Empty, true, null, nodes);
        string result = builder.ToString();
        StringBuilderPool.Return(builder);
        return result;
    }

    private IEnumerable<char> HighlightChar(char c, int index)
    {
        if (index == GetLevel())
        {
            return new char[] { '[', c, ']' };
        }
        return new char[] { c };
    }
}
