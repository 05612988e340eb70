/*
 * Tree node that collects only TreeNode11 children, silently dropping other node types. When run,
 * it passes itself to the Expression2 visitor taken from ServiceLocator. It stores a single named
 * value and ignores all others, and it reports a fixed order of 5.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class ObjectCollector2 : TreeNodeBase
{
    private List<TreeNode11> items = new List<TreeNode11>();

    public ObjectCollector2(Node10 parent)
        : base(parent)
    {
    }

    internal override void AddChild(Node10 element)
    {
        if (element is TreeNode11)
            this.items.Add(element as TreeNode11);
    }

    internal override void Run()
    {
        if (items == null)
            ReportError(StringDecoder2.GetString(1579543304));
        ((Expression2)ServiceLocator).Visit(this);
    }

    internal override void OnNamedValue(IViewportInfo info, string name, string value)
    {
        // The value is stored only for one attribute name, and only when it differs from one fixed
        // value; anything else is dropped.
        if (StringDecoder2.GetString(1580666737).Equals(name) && !value.Equals(StringDecoder2.GetString(1580679606)))
            SetNamedValue(info, name, value);
    }

    public List<TreeNode11> GetItems()
    {
        return items;
    }

    public override string GetElementMarkup()
    {
        return StringDecoder2.GetString(1580679250);
    }

    public override int GetOrder()
    {
        return 5;
    }
}
