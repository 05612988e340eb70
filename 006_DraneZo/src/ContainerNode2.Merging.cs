internal partial class ContainerNode2 : NodeList
{
    /// <summary>
    /// Always reports non-empty, so another ContainerNode2 passes the emptiness check in CanMerge.
    /// </summary>
    public override bool IsEmpty()
    {
        return false;
    }

    public override bool CanMerge(NodeList other)
    {
        // Merging needs a non-empty other list and is refused once MarkOptional has been called on
        // this list.
        if (other.IsEmpty())
            return false;
        if (!this.isOptional)
            return true;
        return false;
    }

    public override bool Append(NodeList other)
    {
        // Without a separator, this overload never merges.
        return false;
    }

    public override bool Append(NodeList other, bool forceSeparator, ElementContext separator)
    {
        if (!this.CanMerge(other))
            return false;
        // A forced separator is always added and tagged Separator. Otherwise a separator tagged
        // None is added only when the last node is not already a separator.
        if (forceSeparator)
        {
            separator.SetKind(ElementKind.Separator);
            base.Add((ChildElement)separator);
        }
        else if (!this.GetLastNode().IsSeparator())
        {
            separator.SetKind(ElementKind.None);
            base.Add((ChildElement)separator);
        }

        foreach (ChildElement item in other)
        {
            base.Add(item);
        }
        return true;
    }

    public override NodeList MarkOptional()
    {
        this.isOptional = true;
        return this;
    }
}
