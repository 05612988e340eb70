/*
 * Element that accepts only ContainerNode children and exposes them by position. Element3
 * insertions are checked by the PrependText<T> override, and the text helpers Append and
 * AppendComment are blocked outright. GetChild2 builds on GetChildren to give 1-based access,
 * where negative indices count from the end.
 */
using System;
using System.Collections.Generic;

internal sealed class ContainerElement3 : Element3
{
    public ContainerElement3()
    {
    }

    public override string TagName
    {
        get { return StringResolver.GetString(-1069093519); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.None; }
    }

    /// <summary>
    /// Child check that Element3 runs before any insertion. A null child throws, and so does any
    /// child whose exact runtime type is not ContainerNode, so subclasses of ContainerNode are
    /// refused as well.
    /// </summary>
    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull(child))
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069093619));
        }
        if (child.GetType() != typeof(ContainerNode))
        {
            throw new ArgumentException(StringResolver.GetString(-1069093606), StringResolver.GetString(-1069093671));
        }
    }

    public override bool AllowsChildren
    {
        get { return false; }
    }

    public override Element3 AppendComment(string text)
    {
        throw new InvalidOperationException(StringResolver.GetString(-1069093674));
    }

    public override Element3 Append(string text)
    {
        throw new InvalidOperationException(StringResolver.GetString(-1069093674));
    }

    protected internal override void SyncAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode CloneNode()
    {
        ContainerElement3 clone = new ContainerElement3();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), null);
        return clone;
    }

    /// <summary>
    /// Keeps only the element children that are ContainerNode instances. Capacity starts at
    /// ChildElementCount, and TrimExcess drops the slack left by skipped elements.
    /// </summary>
    public List<ContainerNode> GetChildren()
    {
        List<ContainerNode> children = new List<ContainerNode>(ChildElementCount());
        foreach (HtmlNode element in ChildElements())
        {
            ContainerNode container = element as ContainerNode;
            if (container != null)
            {
                children.Add(container);
            }
        }
        children.TrimExcess();
        return children;
    }

    /// <summary>
    /// Index 0 is invalid. Positive indices count from 1 at the front and negative ones from the
    /// back, so with 3 containers index 2 returns children[1] and -1 returns children[2].
    /// </summary>
    public ContainerNode GetChild2(int index)
    {
        if (index == 0)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069093721), index, StringResolver.GetString(-1069093700));
        }
        List<ContainerNode> children = GetChildren();
        int count = children.Count;
        if (Math.Abs(index) > count)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069093819), index, StringResolver.GetString(-1069093806) + count.ToString());
        }
        if (index > 0)
        {
            return children[index - 1].As<ContainerNode>();
        }
        return children[count + index].As<ContainerNode>();
    }
}
