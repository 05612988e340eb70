/// <summary>
/// Builds a tree of outline entries from a flat sequence of titled, levelled items. It tracks the
/// last added node so each new entry attaches as its child, as its sibling or under a higher
/// ancestor. It then writes a root record and each top-level entry.
/// </summary>
internal sealed class OutlineBuilder
{
    private readonly Context5 context;

    private readonly OutlineNode root;

    private OutlineNode current;

    internal OutlineBuilder(Context5 context)
    {
        this.context = context;
        root = new OutlineNode(context, StringTable5.Lookup(-845083264), -1, null);
        current = root;
    }

    /// <summary>
    /// The root sits at level -1, so climbing stops there for any level of 0 or more. E.g. levels
    /// 1, 2, 2, 1 give a child of root, its child, a sibling of that, then a second child of root.
    /// </summary>
    internal void Add(string title, int level, HandlerTarget target)
    {
        OutlineNode node = new OutlineNode(this.context, title, level, target);
        if (node.Level > current.Level)
        {
            current.AddChild(node);
        }
        else if (node.Level < current.Level)
        {
            while (current.Level >= node.Level)
            {
                current = current.Parent;
            }
            current.AddChild(node);
        }
        else
        {
            current.Parent.AddChild(node);
        }
        current = node;
    }

    internal void WriteOutline(BinaryRecordWriter writer)
    {
        writer.WriteEntry(root);

        writer.BeginDictionary();
        writer.WriteValue(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845085342));

        if (root.First != null)
        {
            writer.WriteValue(StringTable5.Lookup(-845083243), root.First.GetReference());
        }

        if (root.Last != null)
        {
            writer.WriteValue(StringTable5.Lookup(-845083240), root.Last.GetReference());
        }

        writer.EndDictionary();

        writer.WriteEnd();

        // Only the root's direct children are walked here, through their Next links.
        for (OutlineNode node = root.First; node != null; node = node.Next)
        {
            node.Write(writer);
        }
    }

    internal bool IsEmpty()
    {
        return root.First == null;
    }

    /// <summary>
    /// Returns the root's reference, not the title passed at construction.
    /// </summary>
    internal string GetRootTitle()
    {
        return root.GetReference();
    }
}
