/*
 * Tree node carrying an edit permission level and a value, with children added on demand. Adding a
 * child with a lower level replaces this node's level and value with the child's, so a node keeps
 * the lowest level among itself and the children added to it.
 */
using System;
using System.Collections.Generic;

abstract partial class StyleNode
{
    protected List<StyleNode> Children;

    protected EditPermission Level;
    protected string Value;

    internal StyleNode(EditPermission level, string value)
    {
        this.Level = level;
        this.Value = value;
    }

    /// <summary>
    /// The child list is created on the first add.
    /// </summary>
    internal void AddChild(StyleNode childElement)
    {
        if (Children == null)
        {
            Children = new List<StyleNode>();
        }
        Children.Add(childElement);

        // For example, a node at level 3 that gets a child at level 1 takes level 1 and the
        // child's value.
        if (this.Level > childElement.Level)
        {
            AdjustPositionTo(childElement.Level, childElement.Value);
        }
    }

    internal bool HasChildAtLevel(EditPermission level)
    {
        LevelFilter criteria = new LevelFilter();
        criteria.Level = level;

        // This is false when this node's level is below the requested level or when no children
        // exist.
        return this.Level >= criteria.Level &&
            Children != null && Children.Exists(criteria.ChildElement);
    }

    internal IEnumerable<StyleNode> GetChildren()
    {
        // This returns null, not an empty sequence, when no child was ever added.
        return Children;
    }

    internal IEnumerable<StyleNode> FindChildren(Predicate<StyleNode> condition)
    {
        List<StyleNode> collected = new List<StyleNode>();

        if (Children == null)
        {
            // Unlike GetChildren, this gives an empty list when there are no children.
            return collected;
        }


        foreach (StyleNode childElement in Children)
        {
            if (condition(childElement))
            {
                collected.Add(childElement);
            }
        }

        return collected;
    }

    private void AdjustPositionTo(EditPermission level, string value)
    {
        this.Level = level;
        this.Value = value;
    }

    private sealed partial class LevelFilter
    {
        public EditPermission Level;

        public LevelFilter()
        {
        }
    }
}
